/*
 * Holds the display state of one camera's video panel and hands the actual playback to a strategy
 * object, which Factory chooses from the camera's display mode in the constructor. The boolean,
 * text and size properties either pass through to the shared CameraModel or keep a private field,
 * and most raise PropertyChanged only when the value really changes. PlayVideo stores the picture
 * box handle, tests or reuses the server login, and then starts the strategy. The strategy later
 * reports back by setting Initialized, IsConnectionProgress, IsVisible, ProgressMessage and the
 * video size. The speed controls act on StreamGroup and do nothing until it is assigned, and
 * Dispose releases the wrapper's windows and the stream group once.
 */
using System;
using System.Windows.Forms;

using PluginSupport.ViewModels;
using TorreVio;
using Galrarel5Plugin.Actions;
using Galrarel5Plugin.Enums;
using Galrarel5Plugin.Models;
using Galrarel5Plugin.UI.ViewModels.VideoStrategies;
using Galrarel5;
using Galrarel5Plugin.UI.Commands;
using NLog;
using static Galrarel5Plugin.Galrarel5Video;
using System.ComponentModel;

namespace Galrarel5Plugin.UI.ViewModels
{
    public class VideoControlViewModel : NotifyPropertyChangedBase, IDisposable
    {
        // The stream group - Live or Recorded.
        public IStreamGroup StreamGroup { get; set; }

        /// <summary>
        /// The strategy's base constructor copies this value, so assigning a new wrapper after
        /// construction does not reach a strategy that already exists.
        /// </summary>
        public IGalrarel5APIWrapper APIWrapper
        {
            get { return _apiWrapper; }
            set { _apiWrapper = value; }
        }


        /// <summary>
        /// The strategy holds this same CameraModel instance, so the pass-through setters below
        /// change what the strategy reads, and the reverse.
        /// </summary>
        private CameraModel _cameraModel;      // Model of this Strategy
        private int _videoWidth;
        private int _videoHeight;
        private bool _ptzInitialized;
        private bool _initialized;
        private bool _isVisible;
        /// <summary>
        /// Shown until the start attempt ends: PlayVideo replaces it with "Not Connected." on a
        /// failed login, and the strategy replaces it with "Failed To Connect" when no DeviceId was
        /// obtained.
        /// </summary>
        private string _progressMessage = "Connecting...";
        private bool _isConnectionProgress;

        private IGalrarel5APIWrapper _apiWrapper;

        private BackgroundWorker _replayVideoBackgroundWorker = new BackgroundWorker();
        private VideoStrategyBase _videoStrategy; // This VideoViewModel's Strategy.

        /// <summary>
        /// camera must not be null, because its Mode is read in the first log call. A mode that
        /// Factory does not list leaves _videoStrategy null.
        /// </summary>
        public VideoControlViewModel(CameraModel camera)
        {

            Log.Info("Start VideoControlViewModel.Constructor. CameraMode is {0}.", camera.Mode.ToString());
            _apiWrapper = new Galrarel5ApiWrapper();
            _cameraModel = camera;

            this.LiveVideoCommands = new LiveVideoCameraCommands(this);
            this.LiveVideoContextCommands = new LiveVideoContextMenuCommands(this);
            this.ReplayVideoContextCommands = new ReplayVideoContextMenuComands(this);

            // Must follow the _apiWrapper assignment, because the strategy's base constructor
            // copies viewModel.APIWrapper; creating the strategy first would hand it a null
            // wrapper.
            _videoStrategy = VideoStrategies.Factory.Create(camera, this);
            Log.Info("Finish VideoControlViewModel.Constructor.");
        }


        /// <summary>
        /// Each event fires only on a false-to-true change of its flag; setting false, or setting
        /// true again, raises nothing.
        /// </summary>
        public event EventHandler PtzInitializedEvent;
        public event EventHandler InitializedEvent;

        /// <summary>
        /// Stored by PlayVideo before the strategy starts, so the strategy's background start can
        /// find the window it renders into.
        /// </summary>
        public IntPtr VideoPictureBoxHandle { get; set; }

        /// <summary>
        /// Setting the same value twice raises no PropertyChanged, because the setter compares with
        /// the model first; IsZEnabled and IsSimEnabled follow the same rule.
        /// </summary>
        public bool IsPtEnabled
        {
            get
            {
                return _cameraModel.IsPTEnabled;
            }
            set
            {
                if (_cameraModel.IsPTEnabled != value)
                {
                    _cameraModel.IsPTEnabled = value;
                    OnPropertyChanged("IsPtEnabled");
                }
            }

        }

        public bool IsZEnabled
        {
            get
            {
                return _cameraModel.IsZEnabled;
            }
            set
            {
                if (_cameraModel.IsZEnabled != value)
                {
                    _cameraModel.IsZEnabled = value;
                    OnPropertyChanged("IsZEnabled");
                }
            }
        }

        public bool IsSimEnabled
        {
            get
            {
                return _cameraModel.IsSIMEnabled;
            }
            set
            {
                if (_cameraModel.IsSIMEnabled != value)
                {
                    _cameraModel.IsSIMEnabled = value;
                    OnPropertyChanged("IsSimEnabled");
                }
            }
        }

        public bool IsDisposed
        { get; set; }

        public CameraPtz PtzWrapper
        { get; set; }

        public LiveVideoCameraCommands LiveVideoCommands
        { get; set; }

        // Commands to handle right click context menu for video panel
        public LiveVideoContextMenuCommands LiveVideoContextCommands
        { get; set; }

        // Commands to handle right click context menu for replayvideo panel
        public ReplayVideoContextMenuComands ReplayVideoContextCommands
        { get; set; }

        public CameraModel CameraModel
        {
            get
            {
                return _cameraModel;
            }
        }

        public DisplayMode DisplayMode
        {
            get
            {
                return _cameraModel.Mode;
            }
        }

        /// <summary>
        /// Unlike the other setters, this one raises PropertyChanged even when the value is
        /// unchanged. A blank DeviceId is what the strategy base treats as a failed connection.
        /// </summary>
        public string DeviceId
        {
            get { return _cameraModel.DeviceId; }
            set
            {
                _cameraModel.DeviceId = value;
                OnPropertyChanged("DeviceId");
            }
        }

        /// <summary>
        /// Written by the strategy's SetPictureBoxSize, which does so only when the model has a
        /// DeviceId; the same holds for VideoHeight.
        /// </summary>
        public int VideoWidth
        {
            get
            {
                return _videoWidth;
            }
            set
            {
                if (_videoWidth != value)
                {
                    _videoWidth = value;
                    OnPropertyChanged("VideoWidth");
                }
            }
        }

        public int VideoHeight
        {
            get
            {
                return _videoHeight;
            }
            set
            {
                if (_videoHeight != value)
                {
                    _videoHeight = value;
                    OnPropertyChanged("VideoHeight");
                }
            }
        }

        public bool PtzInitialized 
        {
            get
            {
                return _ptzInitialized;
            }
            set
            {
                if (_ptzInitialized != value)
                {
                    _ptzInitialized = value;
                    if (_ptzInitialized) // Only if initialized.
                    {
                        OnPtzInitializedEvent(this, new EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// InitializeCompleted sets this to true whether or not a DeviceId was obtained, so a
        /// listener of InitializedEvent has to check DeviceId or IsVisible to tell success from
        /// failure.
        /// </summary>
        public bool Initialized 
        {
            get
            {
                return _initialized;
            }
            set
            {
                if (_initialized != value)
                {
                    _initialized = value;
                    if (_initialized) // Only if initialized.
                    {
                        OnInitializedEvent(this, new EventArgs());
                    }
                }
            }
        }
        
        /// <summary>
        /// InitializeCompleted turns this on only when the model has a non-blank DeviceId; nothing
        /// in this class turns it off.
        /// </summary>
        public bool IsVisible
        {
            get
            {
                return _isVisible; 
            }
            set 
            {
                if (_isVisible != value)
                {
                    _isVisible = value;
                    OnPropertyChanged("IsVisible");
                }
            }

        }

        public string ProgressMessage
        {
            get 
            { 
                return _progressMessage; 
            }
            set 
            {
                if (_progressMessage != value)
                {
                    _progressMessage = value;
                    OnPropertyChanged("ProgressMessage");
                }
            }
        }
        /// <summary>
        /// InitializeCompleted clears this when the background start ends, on success or failure
        /// alike.
        /// </summary>
        public bool IsConnectionProgress
        {
            get 
            { 
                return _isConnectionProgress; 
            }
            set 
            {
                if (_isConnectionProgress != value)
                {
                    _isConnectionProgress = value;
                    OnPropertyChanged("IsConnectionProgress");
                }
            }
        }

        #region SingleLiveStream Controls
        /// <summary>
        /// Starts playback and then sets a speed clamped from below at -8: for example, -10 becomes
        /// -8 and -3 is kept as it is. Only the lower bound is checked.
        /// </summary>
        public void Reverse2X(float speed)
        {
            // Every speed control here does nothing while StreamGroup is null, which is the case
            // before it is assigned and after Dispose.
            if (StreamGroup != null)
            {
                StreamGroup.Play();
                if (speed < -8)
                {
                    speed = -8;
                }
                StreamGroup.Speed = speed;
            }
        }

        /// <summary>
        /// Sets speed -1, the negative counterpart of the 1 used by Forward1X.
        /// </summary>
        public void Reverse1X()
        {
            if (StreamGroup != null)
            {
                StreamGroup.Play();
                StreamGroup.Speed = -1;
            }
        }

        public void Pause()
        {
            if (StreamGroup != null)
            {
                StreamGroup.Pause();
            }
        }

        /// <summary>
        /// Calls Play without changing Speed, so the last speed set here stays as it was.
        /// </summary>
        public void Resume()
        {
            if (StreamGroup != null)
            {
                StreamGroup.Play();
            }
        }

        public void Forward1X()
        {
            if (StreamGroup != null)
            {
                StreamGroup.Play();
                StreamGroup.Speed = 1;
            }
        }

        /// <summary>
        /// Mirrors Reverse2X with an upper clamp at 8: 12 becomes 8 and 4 is kept. Values below -8
        /// pass through here.
        /// </summary>
        public void Forward2X(float speed)
        {
            if (StreamGroup != null)
            {
                StreamGroup.Play();
                if (speed > 8)
                {
                    speed = 8;
                }
                StreamGroup.Speed = speed;

            }
        }
        #endregion

        /// <summary>
        /// TestLogin runs on the caller's thread, while the strategy's Play returns once it has
        /// queued its background start.
        /// </summary>
        public void PlayVideo(IntPtr handle)
        {
            Log.Info("Start VideoControlViewModel.PlayVideo(IntPtr handle). handle=" + handle.ToString());
            this.VideoPictureBoxHandle = handle;

            // Check the server connection first.
            if (_cameraModel.Server.NVR == null)
            {
                if (_apiWrapper.TestLogin(_cameraModel.Server, false) == ResultCode.ResultCode_Success)
                {
                    _videoStrategy.Play();
                }
                else
                {
                    ProgressMessage = "Not Connected.";
                }
            }
            else
            {
                _videoStrategy.Play();
            }
            
            Log.Info("Finish VideoControlViewModel.PlayVideo(IntPtr handle).");
        }

        /// <summary>
        /// The IsDisposed flag makes repeated calls do nothing. StreamGroup is set to null, so the
        /// speed controls become no-ops afterwards.
        /// </summary>
        public void Dispose()
        {
            Log.Info("Start VideoControlViewModel.Dispose() execution.");
            if (!IsDisposed)
            {
                IsDisposed = true;

                // Only the wrapper's windows are disposed and the wrapper itself is kept; the
                // strategy holds the same wrapper instance.
                if (_apiWrapper.StreamWindow != null)
                {
                    _apiWrapper.StreamWindow.Dispose();
                }

                if (_apiWrapper.ImagePanel != null)
                {
                    _apiWrapper.ImagePanel.Dispose();
                }

                if (StreamGroup != null)
                {
                    StreamGroup.Dispose();
                    StreamGroup = null;
                }

                if (_replayVideoBackgroundWorker != null)
                {
                    _replayVideoBackgroundWorker.Dispose();
                }


            }
        }
        #region Event Distribute Controls
        /// <summary>
        /// Event distributes controls
        /// </summary>
        private void OnInitializedEvent(object sender, EventArgs e)
        {
            // Passes this view model as the sender, whatever sender was given to the method.
            if (InitializedEvent != null)
            {
                InitializedEvent(this, e);
            }
        }
        /// <summary>
        /// Event distributes PTZ controls setup
        /// </summary>
        private void OnPtzInitializedEvent(object sender, EventArgs e)
        {
            if (PtzInitializedEvent != null)
            {
                PtzInitializedEvent(this, e);
            }
        }
        #endregion
    }
}
