// Stand-in for the plug-in's licence activation dialog. No activation can be had here: the form
// says that the online upgrade is not available and closes with Cancel.
using System.Windows.Forms;

namespace Galrarel5Plugin.Licensing
{
    public class LicenseActivationMainForm : Form
    {
        public LicenseActivationMainForm()
        {
            Text = "Online Upgrade";
            var message = new Label { Text = "The online upgrade service is not available at this time.", Dock = DockStyle.Fill };
            var close = new Button { Text = "OK", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
            Controls.Add(message);
            Controls.Add(close);
            CancelButton = close;
        }

        public void Initialize(string path, string password)
        {
        }
    }
}
