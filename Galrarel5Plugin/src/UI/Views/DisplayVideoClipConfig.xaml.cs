using System;
using System.Xml.Linq;

using Galrarel5Plugin.Actions;

namespace Galrarel5Plugin.UI.Views
{
    /// <summary>
    /// Interaction logic for DisplayVideoClipConfig.xaml
    /// </summary>
    public partial class DisplayVideoClipConfig
    {
        /// <summary>
        /// The saved time always comes from the GMT picker, as UTC. The local picker only feeds it
        /// through the change handler.
        /// </summary>
        public XDocument ToXml
        {
            get
            {
                var actionSpec = new DisplayVideoClipAction(DateTime.SpecifyKind(_dateTimePickerGMT.Value, DateTimeKind.Utc));
                return actionSpec.ToXml();
            }
        }

        public DisplayVideoClipConfig(DisplayVideoClipAction actionSpec)
        {
            InitializeComponent();

            // With a null actionSpec, the local picker keeps its default value.
            if (actionSpec != null)
            {
                _dateTimePickerLocal.Value = actionSpec.RetrievalTime.ToLocalTime();

            }
            // The handler is attached after the local value is set, so that assignment does not
            // fire it. The next line therefore syncs the GMT picker once by hand.
            _dateTimePickerLocal.ValueChanged += DateTimePickerLocalValueChanged;
            _dateTimePickerGMT.Value = _dateTimePickerLocal.Value.ToUniversalTime();
        }

        private void DateTimePickerLocalValueChanged(object sender, EventArgs e)
        {
            _dateTimePickerGMT.Value = _dateTimePickerLocal.Value.ToUniversalTime();
        }

    }
}
