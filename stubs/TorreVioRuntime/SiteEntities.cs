// Stand-in for the site's devices and their camera and PTZ entities. A camera keeps its manual
// recording, a PTZ unit keeps the preset it went to and the move it makes, and each answers an
// error for what its capabilities don't allow. Members that nothing calls throw
// NotSupportedException.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace TorreVio
{
	public class SiteDevice : IDevice
	{
		public SiteDevice(string name, string description, bool valid, List<IEntity> entities)
		{
			Name = name;
			Description = description;
			Valid = valid;
			Entities = entities;
		}

		public bool Valid { get; private set; }
		public string Name { get; private set; }
		public string Description { get; private set; }
		public List<IEntity> Entities { get; private set; }

		public event UuidHandler EntityListAdd;
		public event VoidHandler InfoChanged;
		public string DeviceId => throw new NotSupportedException();
		public string DisplayName => throw new NotSupportedException();
		public string Location => throw new NotSupportedException();
		public string SerialNumber => throw new NotSupportedException();
		public string Manufacturer => throw new NotSupportedException();
		public string Model => throw new NotSupportedException();
		public string ReportingNvrUuid => throw new NotSupportedException();
		public string ReportingDataStoreUuid => throw new NotSupportedException();
		public Permissions ReportingNvrPermissions => throw new NotSupportedException();
		public bool Connected => throw new NotSupportedException();
		public IEntity GetEntityById(string deviceId) => throw new NotSupportedException();
		public IEntity GetEntityByLogicalId(uint logicalId) => throw new NotSupportedException();
	}

	public abstract class SiteEntity : IEntity
	{
		protected SiteEntity(string name, string deviceId, uint logicalId, bool enabled)
		{
			Name = name;
			DeviceId = deviceId;
			LogicalId = logicalId;
			Enabled = enabled;
		}

		public abstract EntityType Type { get; }
		public string Name { get; private set; }
		public string DeviceId { get; private set; }
		public uint LogicalId { get; private set; }
		public bool Enabled { get; private set; }

		public event VoidHandler InfoChanged;
		public bool Valid => throw new NotSupportedException();
		public string DisplayName => throw new NotSupportedException();
		public string Description => throw new NotSupportedException();
		public string Location => throw new NotSupportedException();
		public string ReportingNvrUuid => throw new NotSupportedException();
		public string ReportingDataStoreUuid => throw new NotSupportedException();
		public Permissions ReportingNvrPermissions => throw new NotSupportedException();
		public IDevice ParentDevice => throw new NotSupportedException();
	}

	public class SiteCamera : SiteEntity, IEntityCamera
	{
		public SiteCamera(string name, string deviceId, uint logicalId, bool enabled, Size defaultImageSize, bool hasRecordedData)
			: base(name, deviceId, logicalId, enabled)
		{
			DefaultImageSize = defaultImageSize;
			HasRecordedData = hasRecordedData;
		}

		public override EntityType Type => EntityType._Camera;
		public Size DefaultImageSize { get; private set; }
		public bool IsManualRecord { get; private set; }
		public bool HasRecordedData { get; private set; }

		/// <summary>
		/// A manual recording leaves recorded data behind.
		/// </summary>
		public void SetManualRecord(bool bEnableManualRecord)
		{
			IsManualRecord = bEnableManualRecord;
			HasRecordedData |= bEnableManualRecord;
		}

		public event ManualRecordStateChangeHandler ManualRecordStateChange;
		public event ManualRecordErrorHandler ManualRecordError;
		public event MotionDetectedStateChangeHandler MotionDetectedStateChange;
		public IEntityPtz GetControllingPtz() => throw new NotSupportedException();
		public bool IsMotionDetected => throw new NotSupportedException();
	}

	public class SitePtz : SiteEntity, IEntityPtz
	{
		private readonly List<PtzPreset> _presets;

		public SitePtz(string name, string deviceId, uint logicalId, PtzCapapabilities capabilities, List<PtzPreset> presets)
			: base(name, deviceId, logicalId, true)
		{
			Capabilities = capabilities;
			_presets = presets;
		}

		public override EntityType Type => EntityType._Ptz;
		public PtzCapapabilities Capabilities { get; private set; }
		public List<PtzPreset> Presets => new List<PtzPreset>(_presets);

		/// <summary>
		/// The preset the unit last went to, or null.
		/// </summary>
		public uint? CurrentPreset { get; private set; }
		/// <summary>
		/// The pan/tilt move in progress and its speed, or null when the unit stands.
		/// </summary>
		public PanTiltDirection? PanTiltMove { get; private set; }
		public float PanTiltVelocity { get; private set; }
		/// <summary>
		/// True while zooming in, false while zooming out, null when the zoom stands.
		/// </summary>
		public bool? ZoomMove { get; private set; }

		public AvgError DoPtzPresetAction(PtzPresetAction action, byte presetIndex)
		{
			if (action != PtzPresetAction.PresetGoto || !Capabilities.HasFlag(PtzCapapabilities.HasPresets))
			{
				return AvgError._NotSupported;
			}
			if (!_presets.Any(p => p.index == presetIndex))
			{
				return AvgError._InvalidParameter;
			}
			CurrentPreset = presetIndex;
			return AvgError._NoError;
		}

		/// <summary>
		/// A diagonal moves pan and tilt together, which needs the simultaneous pan/tilt capability.
		/// </summary>
		public AvgError MovePanTilt(PanTiltDirection direction, float velocity)
		{
			bool diagonal = direction == PanTiltDirection.UpLeft || direction == PanTiltDirection.UpRight
				|| direction == PanTiltDirection.DownLeft || direction == PanTiltDirection.DownRight;
			if (!Capabilities.HasFlag(PtzCapapabilities.HasPanTilt) || (diagonal && !Capabilities.HasFlag(PtzCapapabilities.HasSimPanTilt)))
			{
				return AvgError._NotSupported;
			}
			PanTiltMove = direction;
			PanTiltVelocity = velocity;
			return AvgError._NoError;
		}

		public AvgError StopPanTilt()
		{
			if (!Capabilities.HasFlag(PtzCapapabilities.HasPanTilt))
			{
				return AvgError._NotSupported;
			}
			PanTiltMove = null;
			return AvgError._NoError;
		}

		public AvgError MoveZoom(bool bZoomIn)
		{
			if (!Capabilities.HasFlag(PtzCapapabilities.HasZoomControl))
			{
				return AvgError._NotSupported;
			}
			ZoomMove = bZoomIn;
			return AvgError._NoError;
		}

		public AvgError StopZoom()
		{
			if (!Capabilities.HasFlag(PtzCapapabilities.HasZoomControl))
			{
				return AvgError._NotSupported;
			}
			ZoomMove = null;
			return AvgError._NoError;
		}

		public bool PtzControlsLocked => throw new NotSupportedException();
		public bool PtzControlsAvailable => throw new NotSupportedException();
		public bool HasPtzControlsLock => throw new NotSupportedException();
		public bool AcquirePtzControlsLock() => throw new NotSupportedException();
		public bool ReleasePtzControlsLock() => throw new NotSupportedException();
		public AvgError PtzContinuous(PtzMovement movement, float pan, float tilt, float zoom) => throw new NotSupportedException();
		public AvgError PtzRelative(PtzMovement movement, float pan, float tilt, float zoom, float panSpeed, float tiltSpeed, float zoomSpeed) => throw new NotSupportedException();
		public AvgError PtzRelativeFov(RectangleF roi) => throw new NotSupportedException();
		public AvgError PtzAbsolute(PtzMovement movement, float pan, float tilt, float zoom, float panSpeed, float tiltSpeed, float zoomSpeed) => throw new NotSupportedException();
		public AvgError MoveIris(bool bOpen) => throw new NotSupportedException();
		public AvgError StopIris() => throw new NotSupportedException();
		public AvgError MoveFocus(bool bFocusNear) => throw new NotSupportedException();
		public AvgError StopFocus() => throw new NotSupportedException();
		public AvgError MoveFocusDiscrete(FocusDiscreteAction focus) => throw new NotSupportedException();
		public AvgError DoPtzPatternAction(PtzPatternAction action, byte patternIndex) => throw new NotSupportedException();
		public AvgError DisplayOSD() => throw new NotSupportedException();
	}
}
