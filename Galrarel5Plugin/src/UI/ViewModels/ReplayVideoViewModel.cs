namespace Galrarel5Plugin.UI.ViewModels
{
    using System;
    using System.Windows.Input;
    using Galrarel5Plugin.Models;
    using PluginSupport.Commands;

    /// <summary>
    /// Recorded video of a camera with the replay buttons: reverse fast, reverse, pause, play and
    /// forward fast.
    /// </summary>
    public class ReplayVideoViewModel : IDisposable
    {
        private const float MaximumSpeed = 8;

        /// <summary>
        /// The speed the last button set; each further press of a fast button doubles it, up to 8.
        /// </summary>
        private float _speed = 1;

        public ReplayVideoViewModel(CameraModel cameraModel)
        {
            VideoControlViewModel = new VideoControlViewModel(cameraModel);

            Reverse2XCommand = new RelayCommand<object>(parameter =>
            {
                _speed = _speed <= -2 ? Math.Max(_speed * 2, -MaximumSpeed) : -2;
                VideoControlViewModel.Reverse2X(_speed);
            });
            Reverse1XCommand = new RelayCommand<object>(parameter =>
            {
                _speed = -1;
                VideoControlViewModel.Reverse1X();
            });
            PauseCommand = new RelayCommand<object>(parameter => VideoControlViewModel.Pause());
            Forward1XCommand = new RelayCommand<object>(parameter =>
            {
                _speed = 1;
                VideoControlViewModel.Forward1X();
            });
            Forward2XCommand = new RelayCommand<object>(parameter =>
            {
                _speed = _speed >= 2 ? Math.Min(_speed * 2, MaximumSpeed) : 2;
                VideoControlViewModel.Forward2X(_speed);
            });
        }

        /// <summary>
        /// The video control view model, which this class owns and releases in Dispose.
        /// </summary>
        public VideoControlViewModel VideoControlViewModel { get; private set; }

        public ICommand Reverse2XCommand { get; private set; }
        public ICommand Reverse1XCommand { get; private set; }
        public ICommand PauseCommand { get; private set; }
        public ICommand Forward1XCommand { get; private set; }
        public ICommand Forward2XCommand { get; private set; }

        public void Dispose()
        {
            VideoControlViewModel.Dispose();
        }
    }
}
