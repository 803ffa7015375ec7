/*
 * Backs the settings of a go-to-preset action. The device configuration XML is parsed for the
 * camera's presets, the first preset or the saved action's preset is selected, and ToXml turns the
 * chosen id back into action XML. While it is constructed, a BackgroundWorker checks pan/tilt
 * support and then zoom support, opening a separate CameraPtz connection for each.
 * IsConnectionProgress stays true during the check, and every capability getter returns false
 * until the worker clears that flag. The completion handler then notifies each capability property
 * so that bindings read them again.
 */
using System;
using System.Collections.Generic;
using Galrarel5Plugin.Models;
using System.Xml.Linq;
using PluginSupport.ViewModels;
using Galrarel5Plugin.Actions;
using System.ComponentModel;

namespace Galrarel5Plugin.UI.ViewModels
{
    public class GotoPresetConfigViewModel : NotifyPropertyChangedBase
    {
        #region Private Fields
        /// <summary>
        /// ToXml writes this id into the action XML. It is set from the selected preset or through
        /// PresetId.
        /// </summary>
        private int _presetId;
        private bool _isConnectionProgress;
        /// <summary>
        /// Kept so that each capability check on the worker can parse its own CameraModel from the
        /// same XML.
        /// </summary>
        private XDocument _xmlDeviceConfig;
        private BackgroundWorker isPtzCameraBackgroundWorker;
        /// <summary>
        /// The worker writes these two flags. Readers only see them through getters that hide them
        /// while the connection check is in progress.
        /// </summary>
        private bool _isPtCamera;
        private bool _isZCamera;
        #endregion

        #region Public Properties
        private List<Preset> _presets;
        public List<Preset> Presets
        {
            get { return _presets; }
            set
            {
                if (_presets != value)
                {
                    _presets = value;
                    OnPropertyChanged("Presets");
                }
            }
        }
        private Preset _selectedPreset;
        public Preset SelectedPreset
        {
            get { return _selectedPreset; }
            set
            {
                if (_selectedPreset != value)
                {
                    _selectedPreset = value;
                    // A cleared selection keeps the preset id and index it had.
                    if (_selectedPreset != null)
                    {
                        _presetId = _selectedPreset.Id;
                        _index = _selectedPreset.Index;
                    }

                    OnPropertyChanged("SelectedPreset");
                }
            }
        }
        /// <summary>
        /// Changes together with _presetId whenever a non-null preset is selected.
        /// </summary>
        private int _index;
        /// <summary>
        /// Exposed as a decimal but stored as an int. The setter truncates, so 3.7 is stored as 3,
        /// and the change test compares the stored int with the incoming decimal.
        /// </summary>
        public decimal PresetId
        {
            get { return _presetId; }
            set
            {
                if (_presetId != value)
                {
                    _presetId = (int)value;
                    OnPropertyChanged("PresetId");
                }
            }
        }
        public int Index
        {
            get { return _index; }
            set
            {
                if (_index != value)
                {
                    _index = value;
                    OnPropertyChanged("Index");
                }
            }
        }

        #endregion
        #region constructor
        public GotoPresetConfigViewModel(GotoPresetAction action, XDocument xmlDeviceConfig)
        {
            // Set before the worker starts, so that the capability getters return false until the
            // check finishes.
            IsConnectionProgress = true;
            _xmlDeviceConfig = xmlDeviceConfig;
            // Only the presets are taken from this model. The capability checks parse their own
            // copies on the worker.
            CameraModel cModel = CameraModel.Parse(_xmlDeviceConfig);
            isPtzCameraBackgroundWorker = new BackgroundWorker();
            isPtzCameraBackgroundWorker.DoWork += IsPtzCameraBackgroundWorker_DoWork;
            isPtzCameraBackgroundWorker.RunWorkerCompleted += IsPtzCameraBackgroundWorker_RunWorkerCompleted;
            // Started before the presets are loaded. The worker reads only _xmlDeviceConfig and
            // its own flags, not the preset fields.
            isPtzCameraBackgroundWorker.RunWorkerAsync();
            if (cModel != null && cModel.Presets != null)
            {
                _presets = cModel.Presets;
                // An empty list leaves nothing selected and keeps _presetId at 0, unless an action
                // supplies an id.
                if (_presets.Count > 0)
                {
                    SelectedPreset = Presets[0];
                }
            }
            if (action != null)
            {
                // A saved action overrides the preset id that came from the first preset, and
                // selects its preset when the camera still has it.
                PresetId = action.PresetId;
                SelectedPreset = _presets?.Find(p => p.Id == action.PresetId) ?? SelectedPreset;

              
            }
        }
        public XDocument ToXml
        {
            get
            {
                // PresetId holds only whole values, so Convert.ToInt32 gives back the stored int
                // unchanged.
                XDocument xmlDescription = GotoPresetAction.GeneratePresetActionXml(Convert.ToInt32(PresetId));
              
                return xmlDescription;
            }
        }
        #endregion
        #region Methods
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
        /// <summary>
        /// While the check runs, a flag and its negation both read false. For example, with
        /// _isPtCamera true and the check still in progress, IsPtCamera and IsNotPtCamera are both
        /// false.
        /// </summary>
        public bool IsPtzCamera { get { return !_isConnectionProgress && (_isPtCamera || _isZCamera); } }
        public bool IsPtCamera
        {
            get { return !_isConnectionProgress && _isPtCamera; }
            set
            {
                if (_isPtCamera != value)
                {
                    _isPtCamera = value;
                    OnPropertyChanged("IsPtCamera");
                    OnPropertyChanged("IsNotPtCamera");
                }
            }

        }
        public bool IsZCamera
        {
            get { return !_isConnectionProgress && _isZCamera; }
            set
            {
                if (_isZCamera != value)
                {
                    _isZCamera = value;

                    OnPropertyChanged("IsZCamera");
                    OnPropertyChanged("IsNotZCamera");
                }
            }

        }
        /// <summary>
        /// The setter writes the inverse into _isPtCamera. Setting it to true while _isPtCamera is
        /// true clears the flag, so the equality test acts as the change check.
        /// </summary>
        public bool IsNotPtCamera
        {
            get { return !_isConnectionProgress && !_isPtCamera; }
            set
            {
                if (_isPtCamera == value)
                {
                    _isPtCamera = !value;

                    OnPropertyChanged("IsPtCamera");
                    OnPropertyChanged("IsNotPtCamera");
                }
            }

        }
        public bool IsNotZCamera
        {
            get { return !_isConnectionProgress && !_isZCamera; }
            set
            {
                if (_isZCamera == value)
                {
                    _isZCamera = !value;
                    OnPropertyChanged("IsZCamera");
                    OnPropertyChanged("IsNotZCamera");
                }
            }

        }
        public bool IsNotPtorZCamera { get { return !_isConnectionProgress && !_isZCamera && !_isPtCamera; } }
        #endregion

        #region Private Methods

        /// <summary>
        /// Runs on a worker thread. It stores the fields directly and raises no notifications,
        /// because RunWorkerCompleted does the notifying.
        /// </summary>
        void IsPtzCameraBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            _isPtCamera = ResolveIsPtCamera();
            _isZCamera = ResolveIsZCamera();
            // Cleared last, after both flags have been stored.
            _isConnectionProgress = false;
        }

        void IsPtzCameraBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

            // Every capability getter reads the flags resolved by the worker, so each binding to
            // them is told to re-read.
            OnPropertyChanged("IsConnectionProgress");
            OnPropertyChanged("IsPtzCamera");
            OnPropertyChanged("IsNotPtorZCamera");
            OnPropertyChanged("IsPtCamera");
            OnPropertyChanged("IsNotPtCamera");
            OnPropertyChanged("IsZCamera");
            OnPropertyChanged("IsNotZCamera");
        }

        /// <summary>
        /// Parses a fresh model and reads pan/tilt support into it through a CameraPtz connection,
        /// then returns the model's flag. If creating the connection or querying it throws, the
        /// error is logged and the flag keeps the value Parse gave it. A null model gives false.
        /// </summary>
        private bool ResolveIsPtCamera()
        {
            bool isPt = false;
            CameraModel cModel = CameraModel.Parse(_xmlDeviceConfig);
            if (cModel != null)
            {
                CameraPtz cameraPtz = null;
                try
                {
                    cameraPtz = new CameraPtz(cModel);
                    cModel.IsPTEnabled = cameraPtz.IsPtEnabled;

                }
                catch (Exception ex)
                {
                    Galrarel5Video.Log.Error(ex);
                }
                finally
                {
                    // Disposed whether or not the query threw. It is still null when its
                    // constructor failed.
                    if (cameraPtz != null)
                    {
                        cameraPtz.Dispose();
                    }
                }

                isPt = cModel.IsPTEnabled;
            }
            return isPt;
        }

        /// <summary>
        /// Works like ResolveIsPtCamera but for zoom, and opens its own connection.
        /// </summary>
        private bool ResolveIsZCamera()
        {
            bool isZ = false;
            CameraModel cModel = CameraModel.Parse(_xmlDeviceConfig);
            if (cModel != null)
            {
                CameraPtz cameraPtz = null;
                try
                {
                    cameraPtz = new CameraPtz(cModel);
                    cModel.IsZEnabled = cameraPtz.IsZEnabled;

                }
                catch (Exception ex)
                {
                    Galrarel5Video.Log.Error(ex);
                }
                finally
                {
                    if (cameraPtz != null)
                    {
                        cameraPtz.Dispose();
                    }
                }


                isZ = cModel.IsZEnabled;

            }
            return isZ;
        }
        #endregion
    }
}
