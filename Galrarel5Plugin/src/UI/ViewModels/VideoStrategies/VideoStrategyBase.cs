/*
 * Runs a strategy's connection and setup off the calling thread. Play queues StartInitialize on a
 * BackgroundWorker, and when that work ends, InitializeCompleted updates the view model's
 * initialized, progress and visibility state. Subclasses supply StartInitialize and may override
 * Play or InitializeCompleted, and SetPictureBoxSize lets them publish the video size.
 */
using System.ComponentModel;

using Galrarel5Plugin.Models;
using Galrarel5;
using Galrarel5Plugin.UI.ViewModels.VideoStrategies;
using static Galrarel5Plugin.Galrarel5Video;


namespace Galrarel5Plugin.UI.ViewModels.VideoStrategies
{
    public abstract class VideoStrategyBase
    {
        protected CameraModel Model
        {
            get; set;
        }
        
        protected VideoControlViewModel ViewModel
        {
            get; set;
        }

        protected IGalrarel5APIWrapper APIWrapper;

        /// <summary>
        /// RunWorkerAsync throws InvalidOperationException while this worker is busy, so Play must
        /// not be called again before the previous start has completed.
        /// </summary>
        protected BackgroundWorker PlayVideoBackgroundWorker = new BackgroundWorker();

        protected VideoStrategyBase(CameraModel model, VideoControlViewModel viewModel)
        {
            Model = model;
            ViewModel = viewModel;
            this.APIWrapper = viewModel.APIWrapper;
            
            // The handlers are attached once here; Play only starts the worker.
            PlayVideoBackgroundWorker.DoWork += new DoWorkEventHandler(PlayVideoBackgroundWorker_DoWork);
            PlayVideoBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(PlayVideoBackgroundWorker_RunWorkerCompleted);
        }

        /// <summary>
        /// Wrapper method
        /// </summary>
        public virtual void Play()
        {
            Log.Info("Start VideoStrategyBase.Play()");
            PlayVideoBackgroundWorker.RunWorkerAsync();
            Log.Info("Finish VideoStrategyBase.Play()");
        }

        /// <summary>
        /// Runs inside DoWork on a thread-pool thread. An exception thrown here reaches
        /// RunWorkerCompleted as e.Error, which is not inspected, so InitializeCompleted still
        /// runs.
        /// </summary>
        protected abstract void StartInitialize();

        /// <summary>
        /// Set Video window's size.
        /// </summary>
        /// <param name="width">Video window's width</param>
        /// <param name="height">Video window's height</param>
        protected void SetPictureBoxSize(int width, int height)
        {
            Log.Info("Start VideoStrategyBase.SetPictureBoxSize(int width, int height). width={0}, height={1}, Model.SessionID={2}", width.ToString(), height.ToString(), Model.DeviceId);

            // A blank DeviceId counts as a failed connection, so the view model keeps its previous
            // size.
            if (!string.IsNullOrWhiteSpace(Model.DeviceId))
            {
                ViewModel.VideoWidth = width;
                ViewModel.VideoHeight = height;
            }
            Log.Info("Finish VideoStrategyBase.SetPictureBoxSize(int width, int height).");
        }

        /// <summary>
        /// Raised through RunWorkerCompleted, on the thread that called RunWorkerAsync when that
        /// thread has a synchronization context such as a UI thread.
        /// </summary>
        protected virtual void InitializeCompleted()
        {
            ViewModel.Initialized = true;
            ViewModel.IsConnectionProgress = false;

            if (!string.IsNullOrWhiteSpace(Model.DeviceId))
            {
                ViewModel.IsVisible = true;
            }
            else
            {
                ViewModel.ProgressMessage = "Failed To Connect";
            }
            Log.Info("VideoStrategyBase.PlayVideoBackgroundWorker_RunWorkerCompleted. Model.DeviceID=" + Model.DeviceId);
        }

        #region Private methods
        private void PlayVideoBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            InitializeCompleted();
        }

        private void PlayVideoBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            StartInitialize();
        }

        #endregion

    }
}
