namespace Galrarel5Plugin.UI.Views
{
    using System.Windows;

    using Galrarel5Plugin.UI.ViewModels;

    /// <summary>
    /// UserControl for server config.
    /// </summary>
    public partial class ServerConfigView
    {
        public ServerConfigView(ServerConfigViewModel viewModel)
        {
            this.DataContext = viewModel;
            this.InitializeComponent();
            // A PasswordBox can't be bound, so the password is copied in and out here.
            this._passwordBox.Password = viewModel.Password ?? string.Empty;
        }

        private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            ((ServerConfigViewModel)this.DataContext).Password = this._passwordBox.Password;
        }
    }
}
