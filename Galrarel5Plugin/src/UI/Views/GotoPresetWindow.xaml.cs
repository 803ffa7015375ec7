namespace Galrarel5Plugin.UI.Views
{
    using System.Windows;
    using System.Windows.Controls;

    using Galrarel5Plugin.UI.ViewModels;

    /// <summary>
    /// The goto preset window.
    /// </summary>
    public partial class GotoPresetWindow
    {
        /// <summary>
        /// The _view model.
        /// </summary>
        private GotoPresetViewModel _viewModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="GotoPresetWindow"/> class.
        /// </summary>
        private GotoPresetWindow()
        {
            // The parameterless constructor is private, so callers must supply a video control
            // view model.
            this.InitializeComponent();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GotoPresetWindow"/> class.
        /// </summary>
        /// <param name="videoControlViewModel">
        /// The video control view model.
        /// </param>
        public GotoPresetWindow(VideoControlViewModel videoControlViewModel) : this()
        {
            // Each window builds its own preset view model from the given video control view model
            // and binds to it.
            this._viewModel = new GotoPresetViewModel(videoControlViewModel);
            this.DataContext = this._viewModel;
        }

        /// <summary>
        /// The button ok_ click.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes a window opened with ShowDialog, and that call then
            // returns true.
            this.DialogResult = true;
        }
    }
}
