using System;
using System.Windows;
using System.Windows.Controls;
using Galrarel5Plugin.UI.ViewModels;
using static Galrarel5Plugin.Galrarel5Video;

namespace Galrarel5Plugin.UI.Views
{
    /// <summary>
    /// Galrarel5 replay video view control, it contains reverse, pause and forward buttons.
    /// </summary>
    public partial class ReplayVideoView : UserControl, IDisposable
    {
        #region Constructor
        /// <summary>
        /// Galrarel5 replay video view constructor.
        /// </summary>
        public ReplayVideoView()
        {
            Log.Info("ReplayVideoView.ReplayVideoView - constructor execution no ViewModel.");

            InitializeComponent();
        }

        /// <summary>
        /// Galrarel5 replay video view constructor with a ReplayVideoViewModel parameter.
        /// </summary>
        /// <param name="viewModel">Replay video view model.</param>
        public ReplayVideoView(ReplayVideoViewModel viewModel)
        {
            Log.Info("ReplayVideoView.ReplayVideoView - constructor execution with ViewModel.");

            // Setting the DataContext before InitializeComponent lets bindings in the XAML resolve
            // against the view model as soon as they are created.
            this.DataContext = viewModel;
            
            InitializeComponent();
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// ReplayVideoView objects dispose.
        /// </summary>
        public void Dispose()
        {
            // After the parameterless constructor the DataContext may be no ReplayVideoViewModel;
            // then there is nothing to dispose.
            Log.Info("ReplayVideoView.Dispose - dispose execution.");

            (this.DataContext as ReplayVideoViewModel)?.Dispose();
        }
        #endregion
    }
}
