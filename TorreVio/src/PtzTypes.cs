/*
 * Defines pan-tilt-zoom vocabulary: eight directions, a Flags set of camera capabilities, movement
 * kinds, pattern and preset actions, and a preset record pairing a name with an index.
 */
using System;


namespace TorreVio
{
	//============================================================

	// enum PanTiltDirection
	public enum PanTiltDirection
	{
		/// <summary>
		/// Directions run row by row over a 3x3 grid with the centre left out: 0 to 2 are the top
		/// row, 3 and 4 the middle row, and 5 to 7 the bottom row.
		/// </summary>
		UpLeft		= 0x0,
		Up			= 0x1,
		UpRight		= 0x2,
		Left		= 0x3,
		Right		= 0x4,
		DownLeft	= 0x5,
		Down		= 0x6,
		DownRight	= 0x7
	};

	// enum PtzCapapabilities
	[Flags]
	public enum PtzCapapabilities
	{
		/// <summary>
		/// Each capability is one bit, so a device with presets and zoom control reports 0x40 |
		/// 0x08 = 0x48, and None (0) means no capabilities.
		/// </summary>
		None					= 0x00000,
		HasIrisControl			= 0x00001,
		HasFocusControl			= 0x00002,
		HasFocusDiscrete		= 0x00004,
		HasZoomControl			= 0x00008,
		HasPanTilt				= 0x00010,
		HasSimPanTilt			= 0x00020,
		HasPresets				= 0x00040,
		HasPatterns				= 0x00080,
		HasAux					= 0x00100,
		HasMenu					= 0x00200,
		HasContinuousPanTilt	= 0x00400,
		HasContinuousZoom		= 0x00800,
		HasRelativePanTilt		= 0x01000,
		HasRelativeZoom			= 0x02000,
		HasRelativeFovPanTilt	= 0x04000,
		HasRelativeFovZoom		= 0x08000,
		HasAbsolutePanTilt		= 0x10000,
		HasAbsoluteZoom			= 0x20000
	};

	// enum PtzMovement
	[Flags]
	public enum PtzMovement
	{
		/// <summary>
		/// A Flags enum, so PanTilt | Zoom = 3 means both kinds of movement at once.
		/// </summary>
		None	= 0x0,
		PanTilt	= 0x1,
		Zoom	= 0x2
	};

	// enum PtzPatternAction
	public enum PtzPatternAction
	{
		StartRecord	= 0x0,
		StopRecord	= 0x1,
		Run			= 0x2
	};

	// enum PtzPresetAction
	public enum PtzPresetAction
	{
		PresetSet	= 0x0,
		PresetClear	= 0x1,
		PresetGoto	= 0x2
	};

	// struct PtzPreset
	public struct PtzPreset
	{
		/// <summary>
		/// A plain struct, so a copy holds its own index alongside the same name string.
		/// </summary>
		public string	name;
		public uint		index;
	}
}
