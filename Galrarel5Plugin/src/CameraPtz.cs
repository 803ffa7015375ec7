/*
 * Drives pan, tilt, zoom and preset moves for one camera through the PTZ entity held on its
 * CameraModel, reporting success only when the SDK call returns _NoError. The constructor logs in
 * and looks up the camera and PTZ entities if the server has no NVR yet. It then copies the
 * model's capability flags, which later gate presets and diagonal moves. Every command returns
 * false without calling the SDK while the model's PTZ entity is null.
 */
using System;

using Galrarel5Plugin.Enums;
using Galrarel5Plugin.Models;

using TorreVio;

namespace Galrarel5Plugin
{
    public class CameraPtz : IDisposable
    {
        /// <summary>
        /// Copied once from the model in the constructor, so later changes on the model are not
        /// seen.
        /// </summary>
        public bool IsPtEnabled { get; private set; }
        public bool IsZEnabled { get; private set; }
        public bool IsSimEnabled { get; private set; }
        public bool IsDisposed { get; private set; }

        #region Construct

        public CameraPtz(CameraModel camera)
        {
            _cameraModel = camera;
            Galrarel5ApiWrapper aw = new Galrarel5ApiWrapper();
            // When an NVR is already present no lookup happens here, so AvCamera and AvPtz must
            // already have been filled, as PlayLiveVideo does.
            if (camera.Server.NVR == null)
            {
                var result = aw.TestLogin(camera.Server, false);
                if (result == ResultCode.ResultCode_Success)
                {
                    // Polls every 250 ms for at most about 2 seconds. Both entities are fetched on
                    // each pass, but only the camera entity ends the wait, so AvPtz may stay null.
                    DateTime timeout = DateTime.Now + TimeSpan.FromSeconds(2);
                    while (DateTime.Now < timeout && camera.AvCamera == null)
                    {
                        camera.AvCamera = camera.Server.NVR.GetEntityById(camera.DeviceId) as IEntityCamera;
                        camera.AvPtz = camera.Server.NVR.GetEntityById(camera.PtzId) as IEntityPtz;
                        if (camera.AvCamera != null)
                        {
                            break;
                        }
                        else
                        {
                            System.Threading.Thread.Sleep(250);
                        }
                    }
                }
            }

            IsPtEnabled = camera.IsPTEnabled;
            IsZEnabled = camera.IsZEnabled;
            IsSimEnabled = camera.IsSIMEnabled;
        }

        #endregion

        #region Constants

        private const int ZOOM_STOP = 0;
        private const int ZOOM_IN = 1;
        private const int ZOOM_OUT = 2;

        #endregion

        #region Fields

        private readonly CameraModel _cameraModel;

        #endregion

        #region Public Functions

        public bool GotoPreset(int presetId)
        {
            var result = false;
            // A camera with neither pan-tilt nor zoom never receives preset commands, and the
            // result stays false.
            if (IsPtEnabled || IsZEnabled)
            {
                if (_cameraModel.AvPtz == null)
                {
                    return result;
                }
                else
                {
                    // The id is cast to byte, so in an unchecked context 300 becomes 44 and -1
                    // becomes 255; ids must stay within 0 to 255 to reach the intended preset.
                    var err = _cameraModel.AvPtz.DoPtzPresetAction(PtzPresetAction.PresetGoto, (byte) presetId);
                    if (err == AvgError._NoError)
                    {
                        result = true;
                    }
                }
            }
            return result;
        }

        public bool StartMoving(PtzHoverRegion direction)
        {
            bool result = false;
            if (_cameraModel.AvPtz == null)
            {
                return result;
            }
            switch (direction)
            {
                case PtzHoverRegion.PanLeft:
                    // All four straight moves use the same fixed speed of 0.5.
                    if ( _cameraModel.AvPtz.MovePanTilt(PanTiltDirection.Left,0.5f) == AvgError._NoError)
                        result = true;
                    break;
                case PtzHoverRegion.PanRight:
                    if (_cameraModel.AvPtz.MovePanTilt(PanTiltDirection.Right, 0.5f) == AvgError._NoError)
                        result = true;
                    break;
                case PtzHoverRegion.TiltUp:
                    if (_cameraModel.AvPtz.MovePanTilt(PanTiltDirection.Up, 0.5f) == AvgError._NoError)
                        result = true;
                    break;
                case PtzHoverRegion.TiltDown:
                    if (_cameraModel.AvPtz.MovePanTilt(PanTiltDirection.Down, 0.5f) == AvgError._NoError)
                        result = true;
                    break;
                default:
                    break;
            }
            // Diagonal regions are honoured only when the model reports simultaneous pan-tilt;
            // otherwise they match no case and the method returns false.
            if (IsSimEnabled)
            {
                switch (direction)
                {
                    case PtzHoverRegion.PanLeftTiltUp:
                        if (_cameraModel.AvPtz.MovePanTilt(PanTiltDirection.UpLeft, 0.5f) == AvgError._NoError)
                            result = true;
                        break;
                    case PtzHoverRegion.PanRightTiltUp:
                        if (_cameraModel.AvPtz.MovePanTilt(PanTiltDirection.UpRight, 0.5f) == AvgError._NoError)
                            result = true;
                        break;
                    case PtzHoverRegion.PanLeftTiltDown:
                        if (_cameraModel.AvPtz.MovePanTilt(PanTiltDirection.DownLeft, 0.5f) == AvgError._NoError)
                            result = true;
                        break;
                    case PtzHoverRegion.PanRightTiltDown:
                        if (_cameraModel.AvPtz.MovePanTilt(PanTiltDirection.DownRight, 0.5f) == AvgError._NoError)
                            result = true;
                        break;
                    default:
                        break;
                }
            }
            return result;
        }

        public bool StopMoving()
        {
            bool result = false;
            if (_cameraModel.AvPtz == null)
            {
                return result;
            }

            // Stops pan and tilt only; zoom is stopped through Zoom(ZOOM_STOP).
            if (_cameraModel.AvPtz.StopPanTilt() == AvgError._NoError)
                result  = true;
            return result;
        }

        public bool Zoom(int inOut)
        {
            bool result = false;
            if (_cameraModel.AvPtz == null)
            {
                return result;
            }
            // Accepts only 0 to stop, 1 to zoom in and 2 to zoom out; any other value returns
            // false without an SDK call.
            switch (inOut)
            {
                case ZOOM_IN:
                    if (_cameraModel.AvPtz.MoveZoom(true) == AvgError._NoError)
                        result  = true;
                    break;
                case ZOOM_OUT:
                    if (_cameraModel.AvPtz.MoveZoom(false) == AvgError._NoError)
                        result = true;
                    break;
                case ZOOM_STOP:
                    if (_cameraModel.AvPtz.StopZoom() == AvgError._NoError)
                        result = true;
                    break;
            }

            return result;
        }
        #endregion

        public void Dispose()
        {
        }
    }
}
