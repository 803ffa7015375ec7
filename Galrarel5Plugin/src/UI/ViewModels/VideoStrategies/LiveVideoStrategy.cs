/*
 * Connects a live camera stream to the view model's picture box and then updates the view model to
 * match the result. StartInitialize hides the video and shows connection progress. It then
 * requests the live stream for the picture box handle and, if a stream group comes back, sets up
 * PTZ control for cameras with a device id and sizes the picture box. InitializeCompleted reads
 * the stream group and device id that StartInitialize relied on, ends the progress state, and
 * either shows the video or sets a failure message.
 */
namespace Galrarel5Plugin.UI.ViewModels.VideoStrategies
{
    using System;
    using System.Diagnostics;
    using System.Windows.Forms;

    using Galrarel5Plugin;
    using Galrarel5Plugin.Models;
    using Galrarel5Plugin.UI.ViewModels;
    using Galrarel5Plugin.UI.ViewModels.VideoStrategies;

    /// <summary>
    /// The live video strategy.
    /// </summary>
    public class LiveVideoStrategy : VideoStrategyBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LiveVideoStrategy"/> class.
        /// </summary>
        /// <param name="model">
        /// The model.
        /// </param>
        /// <param name="viewModel">
        /// The view model.
        /// </param>
        public LiveVideoStrategy(CameraModel model, VideoControlViewModel viewModel) : base(model, viewModel)
        {
        }

        /// <summary>
        /// Background worker of the player
        /// to start playing live video
        /// </summary>
        protected override void StartInitialize()
        {
            Galrarel5Video.Log.Info("Start LiveVideoStrategy.StartInitialize()");
            // The video is hidden and progress shown before connecting; only InitializeCompleted
            // clears progress and can make the video visible again.
            this.ViewModel.IsVisible = false;
            this.ViewModel.IsConnectionProgress = true;
            try
            {
                Galrarel5Video.Log.Info("VideoControlViewModel.StartInitialize()");

                // The stream group is stored even when null, so InitializeCompleted sees the same
                // failure and leaves the video hidden.
                this.ViewModel.StreamGroup = APIWrapper.PlayLiveVideo(null, this.ViewModel.VideoPictureBoxHandle, this.Model);
                if (this.ViewModel.StreamGroup == null)
                {
                    this.ViewModel.ProgressMessage = "Failed To Connect";
                    Galrarel5Video.Log.Info("VideoControlViewModel.StartInitialize(). Failed to connect to camera");
                    // Returning here skips PTZ setup and sizing, so those view model values keep
                    // whatever they held before.
                    return;
                }

                Galrarel5Video.Log.Info(
                    "VideoControlViewModel.StartInitialize(). ViewModel.DeviceID = " + this.ViewModel.DeviceId);

                // PTZ setup needs a non-blank device id; without one, PtzWrapper and the pan/tilt
                // and zoom flags are left as they were.
                if (!string.IsNullOrWhiteSpace(this.Model.DeviceId))
                {
                    Galrarel5Video.Log.Info(
                        "VideoControlViewModel.StartInitialize(). Before ViewModel.PTZwrapper is created. Model.DeviceID={0}",
                        this.Model.DeviceId);

                    this.ViewModel.PtzWrapper = new CameraPtz(this.Model);
                    this.ViewModel.IsPtEnabled = this.ViewModel.PtzWrapper.IsPtEnabled;
                    this.ViewModel.IsZEnabled = this.ViewModel.PtzWrapper.IsZEnabled;

                    Galrarel5Video.Log.Info(
                        "VideoControlViewModel.StartInitialize(). After ViewModel.PTZwrapper is created. Model.DeviceID={0}",
                        this.Model.DeviceId);
                }

                // A size is computed only when both dimensions are zero, so any size set earlier
                // is kept; resizeCamera is called twice with 450, once per dimension.
                if (this.ViewModel.VideoWidth == 0 && this.ViewModel.VideoHeight == 0)
                {
                    this.ViewModel.VideoWidth = APIWrapper.resizeCamera(this.ViewModel.CameraModel.AvCamera, 450).Width;
                    this.ViewModel.VideoHeight = APIWrapper.resizeCamera(this.ViewModel.CameraModel.AvCamera, 450).Height;
                    this.SetPictureBoxSize(this.ViewModel.VideoWidth, this.ViewModel.VideoHeight);
                }

                Galrarel5Video.Log.Info("Finish LiveVideoStrategy.StartInitialize()");
            }
            catch (Exception ex)
            {
                // Failures in connecting, PTZ setup or sizing are logged and not rethrown;
                // visibility is still decided later in InitializeCompleted.
                this.ViewModel.ProgressMessage = "Failed To Connect";
                Trace.Write("VideoControlViewModel.StartInitialize() execption catched. Error: " + ex.Message);

                Galrarel5Video.WriteToLog(ex);
            }
        }

        /// <inheritdoc />
        protected override void InitializeCompleted()
        {
            // The video is shown only when a viewer was made for a camera with a device id.
            this.ViewModel.PtzInitialized = true;
            // Both flags are set even after a failed connection, marking initialization as
            // finished rather than successful.
            this.ViewModel.Initialized = true;
            this.ViewModel.IsConnectionProgress = false;
            if (this.ViewModel.StreamGroup != null && !string.IsNullOrWhiteSpace(this.Model.DeviceId))
            {
                this.ViewModel.IsVisible = true;
            }   
            else
            {
                this.ViewModel.ProgressMessage = "Failed To Connect";
            }

            Galrarel5Video.Log.Info("LiveVideoStrategy.InitializeCompleted(). Model.DeviceID=" + this.Model.DeviceId);
        }
    }
}
