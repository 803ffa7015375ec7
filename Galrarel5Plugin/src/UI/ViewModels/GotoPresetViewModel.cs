/*
 * Moves a live camera to one of its stored presets. The presets come from the camera model of the
 * given VideoControlViewModel, and the move goes through that view model's CameraPtz on a
 * BackgroundWorker, so a request does not block the caller. GotoPresetCommand and GotoPreset both
 * feed the same worker, which accepts one move at a time. A move that fails is written to the log
 * when the worker completes.
 */
using System;
using System.Collections.Generic;
using Galrarel5Plugin.Models;
using PluginSupport.ViewModels;
using PluginSupport.Commands;
using System.Windows.Input;
using System.ComponentModel;

namespace Galrarel5Plugin.UI.ViewModels
{
    public class GotoPresetViewModel : NotifyPropertyChangedBase
    {
        #region Private Fields
        private int _presetId;
        /// <summary>
        /// Comes from the VideoControlViewModel rather than being created here, and this class does
        /// not dispose it.
        /// </summary>
        private CameraPtz _cameraPtz;
        private BackgroundWorker _selectPresetWorker;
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
        /// Stored as an int, so a fractional value is truncated, and 2.6 becomes 2.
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


        /// <summary>
        /// Created on the first read of GotoPresetCommand and reused after that.
        /// </summary>
        private RelayCommand<decimal> _gotoPresetCommand; 
     
        #endregion
        #region constructor
        public GotoPresetViewModel(VideoControlViewModel videoControlViewModel)
        {

            // Both videoControlViewModel and its CameraModel are read without null checks, so
            // neither may be null.
            _cameraPtz = videoControlViewModel.PtzWrapper;

            if (videoControlViewModel.CameraModel.Presets != null)
            {
                _presets = videoControlViewModel.CameraModel.Presets;
                if (_presets.Count > 0)
                {
                    SelectedPreset = Presets[0];
                }
            }
            // The handlers are wired here, but only GotoPreset starts the worker.
            _selectPresetWorker = new BackgroundWorker();
            _selectPresetWorker.DoWork += new DoWorkEventHandler(SelectPresetWorker_DoWork);
            _selectPresetWorker.RunWorkerCompleted += SelectPresetWorker_RunWorkerCompleted;

        }

        public ICommand GotoPresetCommand
        {
            get
            {
                if (_gotoPresetCommand == null)
                {
                    // The command parameter arrives as a decimal, and the cast to uint truncates,
                    // so 4.9 moves to preset 4.
                    _gotoPresetCommand = new RelayCommand<Decimal>(
                        delegate(Decimal presetId)
                        {
                            // The worker moves to the preset that the command is given.
                            GotoPreset((uint)presetId);
                        });
                }

                return _gotoPresetCommand;
            }
        }
        #endregion
        #region Methods
        public void GotoPreset(uint presetId)
        {
            // RunWorkerAsync throws InvalidOperationException while the previous move is still
            // running, so a move asked for meanwhile is not started.
            if (!_selectPresetWorker.IsBusy)
                _selectPresetWorker.RunWorkerAsync(presetId);
        }
        #endregion
        #region Private Methods
        void SelectPresetWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs off the UI thread, so it moves to the argument passed to the worker and reads no
            // property.
            _cameraPtz.GotoPreset(Convert.ToInt32(e.Argument));
        }

        void SelectPresetWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A move that threw is logged, not lost with the worker.
            if (e.Error != null)
                Galrarel5Video.WriteToLog(e.Error);
        }
        #endregion


    }
}
