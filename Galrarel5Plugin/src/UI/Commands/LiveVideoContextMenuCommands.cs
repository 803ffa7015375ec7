using System;
using System.Windows.Forms;
using System.Windows.Input;
using Galrarel5Plugin.Enums;
using Galrarel5Plugin.Interfaces;
using Galrarel5Plugin.Models;
using Galrarel5Plugin.Properties;
using Galrarel5Plugin.UI.ViewModels;
using Galrarel5Plugin.UI.Views;
using PluginSupport.Commands;

namespace Galrarel5Plugin.UI.Commands
{
    /// <summary>
    /// Commands of the live video's context menu: replay the last seconds of the camera, or move it
    /// to one of its presets.
    /// </summary>
    public class LiveVideoContextMenuCommands : ILiveVideoContexMenuCommands
    {
        private readonly VideoControlViewModel _viewModel;

        public LiveVideoContextMenuCommands(VideoControlViewModel viewModel)
        {
            _viewModel = viewModel;
            ReplayCommand = new RelayCommand<ReplayOffset>(Replay, CanReplay);
            GotoPresetCommand = new RelayCommand<object>(GotoPreset);
        }

        public ICommand ReplayCommand { get; private set; }
        public ICommand GotoPresetCommand { get; private set; }

        /// <summary>
        /// Only a camera with recorded data can be replayed.
        /// </summary>
        private bool CanReplay(ReplayOffset offset)
        {
            var camera = _viewModel.CameraModel.AvCamera;
            return offset != null && camera != null && camera.HasRecordedData;
        }

        /// <summary>
        /// Shows a copy of the camera in its own window, replaying from now plus the offset (which
        /// is negative) up to now.
        /// </summary>
        private void Replay(ReplayOffset offset)
        {
            var camera = _viewModel.CameraModel.Clone();
            var now = DateTime.UtcNow;
            camera.Mode = DisplayMode.ReplayRecordedVideo;
            camera.ReplayBeginTime = now.AddSeconds(offset.Offset);
            camera.ReplayEndTime = now;
            new ReplayVideoWindow(new ReplayVideoViewModel(camera)).Show();
        }

        private void GotoPreset(object parameter)
        {
            var presets = _viewModel.CameraModel.Presets;
            if (presets == null || presets.Count == 0)
            {
                MessageBox.Show(Resources.NoPresetsExistsMessage);
                return;
            }
            new GotoPresetWindow(_viewModel).ShowDialog();
        }
    }
}
