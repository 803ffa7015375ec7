using System.Windows.Input;
using Galrarel5Plugin.Enums;
using Galrarel5Plugin.Interfaces;
using Galrarel5Plugin.UI.ViewModels;
using PluginSupport.Commands;

namespace Galrarel5Plugin.UI.Commands
{
    /// <summary>
    /// Pan, tilt and zoom of the live video, sent through the view model's PTZ wrapper once the
    /// live video has created it.
    /// </summary>
    public class LiveVideoCameraCommands : ILiveVideoCameraCommands
    {
        private const int ZoomStop = 0;
        private const int ZoomIn = 1;
        private const int ZoomOut = 2;

        private readonly VideoControlViewModel _viewModel;

        public LiveVideoCameraCommands(VideoControlViewModel viewModel)
        {
            _viewModel = viewModel;
            MoveCommand = new RelayCommand<PtzHoverRegion>(region => _viewModel.PtzWrapper.StartMoving(region), region => HasPtz);
            StopMovingCommand = new RelayCommand<object>(parameter => _viewModel.PtzWrapper.StopMoving(), parameter => HasPtz);
            ZoomCommand = new RelayCommand<int>(Zoom, delta => HasPtz);
        }

        public ICommand MoveCommand { get; private set; }
        public ICommand StopMovingCommand { get; private set; }
        public ICommand ZoomCommand { get; private set; }

        private bool HasPtz
        {
            get { return _viewModel.PtzWrapper != null; }
        }

        /// <summary>
        /// A positive wheel delta zooms in, a negative one out; the zoom then stops, so each wheel
        /// step zooms a little.
        /// </summary>
        private void Zoom(int delta)
        {
            if (delta > 0)
            {
                _viewModel.PtzWrapper.Zoom(ZoomIn);
            }
            else if (delta < 0)
            {
                _viewModel.PtzWrapper.Zoom(ZoomOut);
            }
            _viewModel.PtzWrapper.Zoom(ZoomStop);
        }
    }
}
