using Galrarel5Plugin.UI.ViewModels;
using System;
using System.Windows.Controls;

namespace Galrarel5Plugin.UI.Views
{
    /// <summary>
    /// Interaction logic for LiveVideoView.xaml
    /// </summary>
    public partial class LiveVideoView : UserControl, IDisposable
    {
        /// <summary>
        /// LiveVideoView's constructor.
        /// </summary>
        /// <param name="viewModel">
        /// LiveVideoView's Data Context.
        /// </param>
        public LiveVideoView(LiveVideoViewModel viewModel)
        {
            // DataContext is set before InitializeComponent, so bindings resolve against the view
            // model from the start.
            DataContext = viewModel;
            InitializeComponent();
        }

        /// <summary>
        /// Disposing the view also disposes its view model when the view model implements
        /// IDisposable, so the view owns its view model.
        /// </summary>
        public  void Dispose()
        {
            if (this.DataContext is IDisposable)
            {
                (this.DataContext as IDisposable).Dispose();
            }
        }

    }
}
