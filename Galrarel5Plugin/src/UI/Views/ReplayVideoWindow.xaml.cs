using System;
using System.Windows;
using Galrarel5Plugin.UI.ViewModels;
using static Galrarel5Plugin.Galrarel5Video;

namespace Galrarel5Plugin.UI.Views
{
    /// <summary>
    /// Galrarel5 replay video window.
    /// </summary>
    public partial class ReplayVideoWindow : Window
    {
        #region Constructor
        /// <summary>
        /// Galrarel5 replay video window constructor.
        /// </summary>
        public ReplayVideoWindow(ReplayVideoViewModel viewModel)
        {
            Log.Info("ReplayVideoWindow constructor execution.");

            // The window wraps the replay view model in its own window view model, so the window's
            // DataContext is that wrapper rather than the model passed in.
            ReplayVideoWindowViewModel windowViewModel = new ReplayVideoWindowViewModel(viewModel);

            this.DataContext = windowViewModel;                    

            InitializeComponent();
        }
        #endregion

        #region Events
        /// <summary>
        /// Handles the "Closed" event of the replay video window
        /// to call the dispose method of the ReplayVideoWindowViewModel.
        /// Inherits the Window class.
        /// </summary>
        /// <param name="sender">The Window (ReplayVideoWindow)</param>
        /// <param name="e">Window Event arguments</param>
        private void Window_Closed(object sender, EventArgs e)
        {
            // Disposal happens only when the DataContext implements IDisposable; closing the
            // window is the one point where the wrapper view model is released here.
            if (this.DataContext is IDisposable)
            {
                (this.DataContext as IDisposable).Dispose();
            }
        }
        #endregion
    }
}
