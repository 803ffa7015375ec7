namespace Galrarel5Plugin.UI.ViewModels.VideoStrategies
{
    using System;
    using System.Diagnostics;
    using System.Windows.Forms;

    using Galrarel5Plugin.Models;

    /// <summary>
    /// The replay video strategy.
    /// </summary>
    public class ReplayVideoStrategy : VideoStrategyBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReplayVideoStrategy"/> class.
        /// </summary>
        /// <param name="model">
        /// The model.
        /// </param>
        /// <param name="viewModel">
        /// The view model.
        /// </param>
        public ReplayVideoStrategy(CameraModel model, VideoControlViewModel viewModel) : base(model, viewModel)
        {
        }

        /// <summary>
        /// Start replay video in the background:
        /// initializes API wrapper,
        /// used to run ReplayVideo
        /// </summary>
        protected override void StartInitialize()
        {
            // As with live video, the view stays hidden with progress shown until
            // InitializeCompleted runs.
            this.ViewModel.IsVisible = false;
            this.ViewModel.IsConnectionProgress = true;

            try
            {
                Galrarel5Video.Log.Info(
                    "ReplayVideoStrategy.StartInitialize - Galrarel API wrapper run ReplayVideo.");
                // The returned viewer is stored without a null check, so the sizing below runs
                // even if no viewer was created; InitializeCompleted then shows no video.
                this.ViewModel.StreamGroup = APIWrapper.ReplayVideo(
                    null, 
                    this.ViewModel.VideoPictureBoxHandle, 
                    this.Model,
                    this.Model.ReplayBeginTime,
                    this.Model.ReplayEndTime);

                // Sizing happens only while both dimensions are zero. Replay passes 480 to
                // resizeCamera, where live video passes 450.
                if (this.ViewModel.VideoWidth == 0 && this.ViewModel.VideoHeight == 0)
                {
                    this.ViewModel.VideoWidth = APIWrapper.resizeCamera(this.ViewModel.CameraModel.AvCamera, 480).Width;
                    this.ViewModel.VideoHeight = APIWrapper.resizeCamera(this.ViewModel.CameraModel.AvCamera, 480).Height;
                    this.SetPictureBoxSize(this.ViewModel.VideoWidth, this.ViewModel.VideoHeight);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are reported only through the message and trace output.
                this.ViewModel.ProgressMessage = "Failed To Connect";
                Trace.Write(
                    "VideoControlViewModel.PlayLiveVideoBackgroundWorkerDoWork execption catched. Error: "
                    + ex.Message);
            }
        }

        /// <inheritdoc />
        protected override void InitializeCompleted()
        {
            this.ViewModel.Initialized = true;
            this.ViewModel.IsConnectionProgress = false;

            // No viewer (the replay did not start) is a connection failure, and a missing device
            // id is reported as having no replay video. PtzInitialized is never set on the replay
            // path.
            if (this.ViewModel.StreamGroup == null)
            {
                this.ViewModel.ProgressMessage = "Failed To Connect";
            }
            else if (!string.IsNullOrWhiteSpace(this.Model.DeviceId))
            {
                this.ViewModel.IsVisible = true;
            }
            else
            {
                this.ViewModel.ProgressMessage = "No replay video found to play";
            }

            Galrarel5Video.Log.Info("VideoStrategyBase.PlayVideoBackgroundWorker_RunWorkerCompleted. Model.DeviceID=" + this.Model.DeviceId);
        }
    }
}
