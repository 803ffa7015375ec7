namespace Galrarel5Plugin.UI.ViewModels
{
    using Galrarel5Plugin.Models;
    using PluginSupport.ViewModels;
    using System;

    /// <summary>
    /// Wraps a video control view model so a camera's live video can be shown on its own.
    /// </summary>
    public class LiveVideoViewModel : NotifyPropertyChangedBase, IDisposable
    {
        /// <summary>
        /// The video control view model.
        /// </summary>
        private VideoControlViewModel _videoControlViewModel;


        /// <summary>
        /// Initializes a new instance of the <see cref="LiveVideoViewModel"/> class.
        /// </summary>
        /// <param name="cameraModel">The camera model.</param>
        public LiveVideoViewModel(CameraModel cameraModel)
        {
            // Creates its own video control view model, which this class owns and releases in
            // Dispose.
            _videoControlViewModel = new VideoControlViewModel(cameraModel);

        }
        /// <summary>
        /// Gets or sets the video control view model.
        /// </summary>
        /// <value>
        /// The video control view model.
        /// </value>
        public VideoControlViewModel VideoControlViewModel
        {
            get { return _videoControlViewModel; }
            set
            {
                if (_videoControlViewModel != value)
                {
                    _videoControlViewModel = value;
                    OnPropertyChanged("VideoControlViewModel");
                }
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Releases the video control view model it holds, including one assigned through the
        /// property setter.
        /// </summary>
        public void Dispose()
        {
            _videoControlViewModel.Dispose();
        }

        #endregion
    }
}
