namespace Galrarel5Plugin.UI.Views
{
    using System;

    using Galrarel5Plugin.UI.ViewModels;

    /// <summary>
    /// UserControl for camera config.
    /// </summary>
    public partial class CameraConfigView : IDisposable
    {
        /// <summary>
        /// Initializes a new instance of the CameraConfigView class.
        /// </summary>
        public CameraConfigView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CameraConfigView"/> class.
        /// </summary>
        /// <param name="viewModel">
        /// The view model.
        /// </param>
        public CameraConfigView(CameraConfigViewModel viewModel)
        {
            // The data context is set before InitializeComponent, so bindings created while the
            // XAML loads already see the view model.
            this.DataContext = viewModel;
            this.InitializeComponent();
        }

        /// <inheritdoc />
        public void Dispose()
        {
            // Only a CameraConfigViewModel context is disposed; a null or other context is left
            // alone.
            if (this.DataContext is CameraConfigViewModel)
            {
                ((CameraConfigViewModel)this.DataContext).Dispose();
            }
        }
    } 
}
