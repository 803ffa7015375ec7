namespace Galrarel5Plugin.UI.ViewModels
{
    using Galrarel5Plugin.Models;
    using PluginSupport.ViewModels;
    using System.Xml.Linq;
    using System.ComponentModel;
    using System;

    /// <summary>
    /// Presents one camera's configuration for editing. Most members read through the parsed camera
    /// model, so they assume a valid XML document was supplied.
    /// </summary>
    public class CameraConfigViewModel : NotifyPropertyChangedBase, IDisposable
    {

        #region Private Fields
        /// <summary>
        /// Camera Model
        /// </summary>
        private CameraModel _cameraModel;

        /// <summary>
        /// Video control view model.
        /// </summary>
        private VideoControlViewModel _videoControlViewModel;

        /// <summary>
        /// Why the camera XML failed validation, told by Validate.
        /// </summary>
        private string _errorDescription;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CameraConfigViewModel"/> class.
        /// </summary>
        /// <param name="cameraXml">The camera XML.</param>
        /// <param name="isInTrialMode">if set to <c>true</c> [is in trial mode].</param>
        public CameraConfigViewModel(XDocument cameraXml, bool isInTrialMode)
        {
            if (cameraXml != null)
            {
                // The camera model and its video are made only when validation passes. Otherwise
                // the model stays null, and Validate reports the error description.
                if (CameraModel.Validate(cameraXml.Root, out _errorDescription))
                {
                    _cameraModel = CameraModel.Parse(cameraXml);
                    _cameraModel.IsInTrialMode = isInTrialMode;
                  
                    _videoControlViewModel = new VideoControlViewModel(_cameraModel);
                    // Forwards the video control's pan/tilt/zoom notice so that bindings on this
                    // view model refresh too.
                    _videoControlViewModel.PropertyChanged += VideoControlViewModelPropertyChanged;
                }
            }
        }
        #endregion

        #region Public Properties

       
        /// <summary>
        /// Gets the name of the camera.
        /// </summary>
        /// <value>
        /// The name of the camera.
        /// </value>
        /// 
        public string CameraName { get { return _cameraModel.Name; } }


        public string CameraUniqueId { get { return _cameraModel.DeviceId; } }
        /// <summary>
        /// Gets the UniqueId/LogicalId of the camera.
        /// </summary>
        /// <value>
        /// The UniqueId/LogicalId of the camera.
        /// </value>
        /// 
        public string CameraLogicalId
        {
            get
            {
                // uint.MaxValue marks a logical id that has not been assigned, and it is shown as
                // text instead of the raw number.
                if (_cameraModel.LogicalId == uint.MaxValue)
                {
                    return "Not Set";
                }
                else
                    return _cameraModel.LogicalId.ToString();

            }
        }
        /// <summary>
        /// Flag indicating the camera is PT enabled.
        /// </summary>
        /// <value>
        /// PT Enabled camera.
        /// </value>
        public bool IsPTEnabled
        {
            get { return _cameraModel.IsPTEnabled; }
        }

        /// <summary>
        /// Flag indicating the camera is Z enabled.
        /// </summary>
        /// <value>
        /// Z Enabled camera
        /// </value>
        public bool IsZEnabled
        {
            get { return _cameraModel.IsZEnabled; }
        }

        /// <summary>
        /// Gets or sets the pre record time.
        /// </summary>
        /// <value>
        /// The pre record time.
        /// </value>
        public Decimal PreRecordTime
        {
            get { return _cameraModel.PreRecordTime.Value; }
            set
            {
                // The comparison is made in Decimal so that an unchanged value raises no
                // notification.
                if (_cameraModel.PreRecordTime.Value != value)
                {
                    // The fraction is truncated toward zero, so 2.9 is stored as 2. Reading it
                    // back gives 2, not the bound value.
                    _cameraModel.PreRecordTime.Value = (int)value;
                    OnPropertyChanged("PreRecordTime");
                }
            }
        }

        /// <summary>
        /// Gets or sets the post record time.
        /// </summary>
        /// <value>
        /// The post record time.
        /// </value>
        public Decimal PostRecordTime
        {
            get { return _cameraModel.PostRecordTime.Value; }
            set
            {
                if (_cameraModel.PostRecordTime.Value != value)
                {
                    // This truncates like the pre-record time does. For example, 10.5 becomes 10.
                    _cameraModel.PostRecordTime.Value = (int)value;
                    OnPropertyChanged("PostRecordTime");
                }
            }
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
                    // The replaced view model is this one's own: it is let go and disposed, and
                    // the new one's pan/tilt/zoom notice is forwarded as the first one's was.
                    if (_videoControlViewModel != null)
                    {
                        _videoControlViewModel.PropertyChanged -= VideoControlViewModelPropertyChanged;
                        _videoControlViewModel.Dispose();
                    }
                    _videoControlViewModel = value;
                    if (_videoControlViewModel != null)
                        _videoControlViewModel.PropertyChanged += VideoControlViewModelPropertyChanged;
                    OnPropertyChanged("VideoControlViewModel");
                }
            }
        }

        /// <summary>
        /// Gets or sets the record event id.
        /// </summary>
        /// <value>
        /// The record event id.
        /// </value>
        public long RecordEventId
        {
            get { return _cameraModel.RecordEventId; }
            set
            {
                if (_cameraModel.RecordEventId != value)
                {
                    _cameraModel.RecordEventId = value;
                    OnPropertyChanged("RecordEventId");
                }
            }
        }
        #endregion

        #region Public Methods

        public XDocument GetDeviceConfig(out bool refreshNeed)
        {
            // Tells the caller whether the edited model differs from its loaded state, so the
            // caller knows whether to refresh.
            // Without a valid camera there is no configuration to give back.
            refreshNeed = _cameraModel != null && _cameraModel.IsChanged;
            return _cameraModel?.ToXmlDocument();
        }


        /// <summary>
        /// Validates the configuration; it is valid when the camera XML was.
        /// </summary>
        /// <returns></returns>
        public bool Validate(out string errormessage)
        {
            bool isValid = _cameraModel != null;
            errormessage = _errorDescription ?? string.Empty;
            return isValid;
        }


        /// <summary>
        /// Without valid XML in the constructor there is no video control view model to dispose.
        /// </summary>
        public void Dispose()
        {
            _videoControlViewModel?.Dispose();
        }
        #endregion

        #region Private Methods

        private void VideoControlViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the pan/tilt/zoom flag is relayed. Other property changes on the video control
            // are ignored.
            if (e.PropertyName == "IsPTZEnabled")
            {
                OnPropertyChanged("IsPTZEnabled");
             }
        }
        #endregion





    }
}
