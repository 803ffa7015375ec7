using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using Galrarel5Plugin.Enums;
using Galrarel5Plugin.UI.ViewModels;
using Galrarel5Plugin.UI.WinFormControls;
using static Galrarel5Plugin.Galrarel5Video;
using Action = System.Action;
using Button = System.Windows.Controls.Button;
using MessageBox = System.Windows.MessageBox;
using Timer = System.Windows.Forms.Timer;
using UserControl = System.Windows.Controls.UserControl;
using Label = System.Windows.Forms.Label;
using Font = System.Drawing.Font;

namespace Galrarel5Plugin.UI.Views
{
    /// <summary>
    /// Interaction logic for VideoControlView.xaml
    /// </summary>
    public partial class VideoControlView : UserControl, IDisposable
    {
        #region Constants
        private const int VIDEO_DEFAULT_WIDTH    = 500;
        private const int MINIMUM_CONTROL_WIDTH  = 100;
        private const int STRING_SIZE            = 256;
        private const int WINDOW_TITLE_TIMER     = 1000;
        #endregion
        
        #region Fields
        VideoControlViewModel _viewModel;
        #endregion
        
        #region Constructor
        /// <summary>
        /// VideoControlView constructor.
        /// </summary>
        public VideoControlView()
        {   
            Log.Info("Start VideoControlView.Constructor()");

            InitializeComponent();
            
            // Add a event to datacontext changed, when the datacontext has changed, validate
            // if the datacontext is VideoControlView.
            this.DataContextChanged += new System.Windows.DependencyPropertyChangedEventHandler(VideoControlView_DataContextChanged);
            // Font adjust for demo mode rectangles (Only View)
            FormatDemoLabels();
            
            // Timer to set window title
            Timer t = new Timer();
            t.Interval = WINDOW_TITLE_TIMER;
            t.Tick += SetWindowTitleTimerTick;
            t.Start();

            Log.Info("Finish VideoControlView.Constructor()");
            
        }
        #endregion
      
        #region VideoPicturebox
        void _viewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "VideoHeight")
            {
                VideoPictureboxResize();
            }
        }

        private void VideoControlView_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            if (IsViewModelLoaded())
            {
                VideoPictureboxResize();
            }
        }

        private void VideoPictureboxResize()
        {
            // Dispatcher.Invoke runs the resize on the UI thread and blocks the caller, because
            // PropertyChanged for VideoHeight may be raised from another thread.
            this.Dispatcher.Invoke((System.Action)(() =>
            {
                // If Video control are loaded yet, it is necessaty initialize Height and Width
                // with actual Height and Width values.
                if (Double.IsNaN(this.Width) || Double.IsNaN(this.Height))
                {
                    // Width and Height are NaN until set explicitly, so the first pass takes the
                    // laid-out size; later passes reuse the size written by
                    // SetVideoPictureboxSize.
                    this.Width = this.ActualWidth;
                    this.Height = this.ActualHeight;
                }

                // Video size.
                int width = 0, height = 0;

                // When Center control in MainWindow UI, has a Width less 100 resize video with
                // a Default width.
                if (this.Width < MINIMUM_CONTROL_WIDTH)
                {
                    // Adjust width video.
                    width = VIDEO_DEFAULT_WIDTH;
                    // Resize video image.
                    Size videoSize = _viewModel.APIWrapper.resizeCamera(_viewModel.CameraModel.AvCamera, width);

                    // Adjust height video.
                    height = videoSize.Height;
                }
                else
                {
                    // Adjust width video.
                    width = (int)this.Width;
                    // Resize video image.
                    Size videoSize = _viewModel.APIWrapper.resizeCamera(_viewModel.CameraModel.AvCamera, width);

                    // Adjust height video.
                    height = videoSize.Height;

                    // Fit to width first, then to height if the frame is too tall. For example, in
                    // a 640x360 control a 640-wide frame of height 480 is refitted to height 360
                    // and resizeCameraH supplies the matching width.
                    if (height > this.Height)
                    {
                        height = (int)this.Height;
                        width = _viewModel.APIWrapper.resizeCameraH(_viewModel.CameraModel.AvCamera, height).Width;
                    }
                }

                // The picture box is sized before the trial labels because both derive from the
                // same border thickness.
                SetVideoPictureboxSize(width, height);
                SetTrialLabelSize(width, height);
            }));
        }

        private void SetVideoPictureboxSize(int width, int height)
        {
            this.Width = width;
            this.Height = height;

            // The host is resized only when the control is larger than both borders together,
            // which keeps the host size from going negative.
            if (width > StateBorder.BorderThickness.Left * 2)
            {
                if (height > StateBorder.BorderThickness.Top * 2)
                {
                    wfh.Width = width - StateBorder.BorderThickness.Left * 2;
                    wfh.Height = height - StateBorder.BorderThickness.Top * 2;
                }
            }
        }

        private void SetTrialLabelSize(int width, int height)
        {
            // These subtractions match the ones used for the video host, so the labels stay the
            // same width as the video area.
            double allocatedControlWidth = width - StateBorder.BorderThickness.Left * 2;
            double allocatedControlHeight = height - StateBorder.BorderThickness.Top * 2;

            //adjust the size of the labels depending on the size of the video control
            TrialLabelTop.Width = allocatedControlWidth;
            TrialLabelBottom.Width = allocatedControlWidth;

            // Each label is limited to a quarter of the video height; the 34pt font is scaled by
            // the same factor. For example, with a 200-high area and a 100-high label, the factor
            // is 0.5 and the font drops to 17pt.
            if (TrialLabelTop.Height > allocatedControlHeight * 0.25)
            {
                double factor = (allocatedControlHeight * 0.25 / TrialLabelTop.Height);
                ((Label)TrialLabelTop.Child).Font = new Font(new System.Drawing.FontFamily("Arial"), (float)(34 * factor));
                TrialLabelTop.Height = allocatedControlHeight * 0.25;
            }
            if (TrialLabelBottom.Height > allocatedControlHeight * 0.25)
            {
                double factor = (allocatedControlHeight * 0.25 / TrialLabelBottom.Height);
                ((Label)TrialLabelBottom.Child).Font = new Font(new System.Drawing.FontFamily("Arial"), (float)(34 * factor));
                TrialLabelBottom.Height = allocatedControlHeight * 0.25;
            }
        }

        private bool IsViewModelLoaded()
        {
            // A zero video width or height means the view model has no frame size yet, so resizing
            // is not attempted.
            return (_viewModel != null && _viewModel.VideoWidth != 0 && _viewModel.VideoHeight != 0); 
        }
        
        private void FormatDemoLabels()
        {
            ((Label)TrialLabelTop.Child).Font = new Font(new System.Drawing.FontFamily("Arial"), 34);
            ((Label)TrialLabelTop.Child).AutoSize = false;

            ((Label)TrialLabelBottom.Child).Font = new Font(new System.Drawing.FontFamily("Arial"), 34);
            ((Label)TrialLabelBottom.Child).AutoSize = false;
        }
        #endregion

        #region VideoControlView Events
        void VideoControlView_DataContextChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            // The view model that is replaced no longer drives this view.
            var oldViewModel = e.OldValue as VideoControlViewModel;
            if (oldViewModel != null)
            {
                oldViewModel.PropertyChanged -= _viewModel_PropertyChanged;
                oldViewModel.InitializedEvent -= ViewModel_InitializedEvent;
                oldViewModel.PtzInitializedEvent -= ViewModel_PtzInitializedEvent;
            }

            if (this.DataContext is VideoControlViewModel)
            {
                Log.Info("Start VideoControlView.VideoControlView_DataContextChanged. DataContext is VideoControlViewModel.");

                // Save View model.
                _viewModel = this.DataContext as VideoControlViewModel;

                // Add a event handle on PropertyChanged event of view model.
                _viewModel.PropertyChanged += _viewModel_PropertyChanged;

                // Add a event handle of Live view model. This event is raised when ViewModel
                // created are completed.
                _viewModel.InitializedEvent += ViewModel_InitializedEvent;

                // Add a event to PTZ initialize event.
                _viewModel.PtzInitializedEvent += ViewModel_PtzInitializedEvent;

                // Set video picturebox commands.
                videoPictureBox.InitializeCommands(_viewModel.LiveVideoCommands);

                // The picture box Handle is the native window the video is played into, so the
                // commands are set up before playback starts.
                _viewModel.PlayVideo(videoPictureBox.Handle);

                Log.Info("Finish VideoControlView.VideoControlView_DataContextChanged. DataContext is VideoControlViewModel.");
            }
        }
        #endregion

        #region View Model Events
        /// <summary>
        /// This event is invoked when PTZ controller has been initialized.
        /// </summary>
        private void ViewModel_PtzInitializedEvent(object sender, EventArgs e)
        {
            // Only live and configuration modes get the replay/preset menu, which is built from
            // the camera's PT and Z flags.
            if (_viewModel.DisplayMode == DisplayMode.LiveVideo || 
                _viewModel.DisplayMode == DisplayMode.Configuration)
            {
                // Create a new contextual menu.
                videoPictureBox.ContextMenuStrip = new LiveVideoContextMenuStrip(
                    _viewModel.LiveVideoContextCommands,
                    (this.DataContext as VideoControlViewModel).CameraModel);

                // Check Ptz commands buttons with Ptz enable property.
                videoPictureBox.InitializeDisplayMode(_viewModel.DisplayMode, 
                    _viewModel.IsPtEnabled, _viewModel.IsZEnabled, _viewModel.IsSimEnabled);
            }
        }
        
        /// <summary>
        /// This event is invoked when VideoControlViewModel has been initialized.
        /// </summary>
        void ViewModel_InitializedEvent(object sender, EventArgs e)
        {

            // This event can arrive off the UI thread, so the display mode is applied through the
            // picture box's Invoke.
            if (IsActiveMenuDisplayMode() && _viewModel.StreamGroup != null)
            {
                // Check Ptz commands buttons with Ptz enable property.
                videoPictureBox.Invoke((System.Windows.Forms.MethodInvoker)(() =>
                {
                    videoPictureBox.InitializeDisplayMode(_viewModel.DisplayMode, 
                        _viewModel.IsPtEnabled, _viewModel.IsZEnabled, _viewModel.IsSimEnabled);
                }));
            }
        }

        /// <summary>
        /// Return TRUE if video control view is loaded to display recorder video or bookmark playback.
        /// </summary>
        /// <returns></returns>
        bool IsActiveMenuDisplayMode()
        {
            // Recorded, clip and replay modes count as active only once the view model reports
            // Initialized.
            return _viewModel.Initialized &&
                (_viewModel.DisplayMode == DisplayMode.RecordedVideo ||
                _viewModel.DisplayMode == DisplayMode.RecordedVideoClip ||
                _viewModel.DisplayMode == DisplayMode.ReplayRecordedVideo);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Disposes the view model if it is not disposed yet.
        /// </summary>
        public void Dispose()
        {
            // The IsDisposed check allows Dispose to be called more than once without disposing
            // the view model twice; a view that never had a view model has none to dispose.
            if (_viewModel != null && !_viewModel.IsDisposed)
                _viewModel.Dispose();
        }
        #endregion

        #region Window Title
        [DllImport("user32.dll")]
        static extern IntPtr GetParent(IntPtr hwnd);
        [DllImport("user32.dll")]
        static extern bool SetWindowText(IntPtr hWnd, string lpString);
        [DllImport("user32.dll")]
        static extern int GetWindowText(int hWnd, StringBuilder text, int count);
        
        /// <summary>
        /// Set current camera name in windows title.
        /// </summary>
        private void SetParentWindowText()
        {
            IntPtr parentHwnd = IntPtr.Zero;

            if (parentHwnd == IntPtr.Zero)
            {
                // Look for top most parent.
                parentHwnd = videoPictureBox.Handle;
                // This walks up native parents to the top-level window, which owns the title bar
                // text.
                while (GetParent(parentHwnd) != IntPtr.Zero)
                {
                    parentHwnd = GetParent(parentHwnd);
                }
            }


            var text = new StringBuilder(STRING_SIZE);
            // STRING_SIZE limits the read to 256 characters, so a longer title is cut short before
            // the camera name is added.
            GetWindowText(parentHwnd.ToInt32(), text, STRING_SIZE);
            String oldText = text.ToString();

            VideoControlViewModel viewModel = (this.DataContext as VideoControlViewModel);

            if (viewModel != null)
            {
                // The camera name is added to whatever title is current, in the form "Title - [
                // Camera ]".
                SetWindowText(parentHwnd, String.Format("{0} - [ {1} ]", oldText, viewModel.CameraModel.Name));
            }
        }

        void SetWindowTitleTimerTick(object sender, EventArgs e)
        {
            Timer t = sender as Timer;

            // Stopping the timer on the first tick means the title is set once, about one second
            // after construction, when the control should be inside its top-level window.
            t.Stop();
            // BeginInvoke queues the title update on the WPF dispatcher rather than running it
            // inside the timer tick.
            this.Dispatcher.BeginInvoke(new Action(SetParentWindowText));
        }
        #endregion
    }
}
