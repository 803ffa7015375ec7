namespace Galrarel5Plugin.UI.Views
{
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;

    using Galrarel5Plugin.UI.ViewModels;

    /// <summary>
    /// The goto preset config.
    /// </summary>
    public partial class GotoPresetConfig
    {
        /// <summary>
        /// The _view model.
        /// </summary>
        private GotoPresetConfigViewModel _viewModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="GotoPresetConfig"/> class.
        /// </summary>
        public GotoPresetConfig() {
            this.InitializeComponent();

            // The handler is attached after InitializeComponent. A data context inherited later
            // from a parent still reaches the field through this event.
            this.DataContextChanged += this.GotoPresetConfigDataContextChanged;
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event.
        /// </summary>
        /// <param name="propertyName">
        /// The property name.
        /// </param>
        public virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local means the null check and the call use the same
            // handler list, even if a subscriber detaches in between.
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// The goto preset config data context changed.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void GotoPresetConfigDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The `as` cast yields null for any other context type, so the field is cleared rather
            // than left pointing at a previous view model.
            this._viewModel = this.DataContext as GotoPresetConfigViewModel;
        }
    }
}
