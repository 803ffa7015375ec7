/*
 * Defines the common surface of a video stream: the enable switch, source and displayed image
 * geometry, rotation, overlays, audio in and out, digital pan and zoom, and adjustment of playback
 * times. IStreamCallback and IStreamWindow build on it. Overlay is a Flags enum, so overlays are
 * combined with bitwise OR; for example, DeviceName | ImageTime gives 0x05.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;


namespace TorreVio
{
	//============================================================

	// enum ImageRotation
	public enum ImageRotation
	{
		ImageRotation_None = 0,
		ImageRotation_CW90	= 1,
		ImageRotation_CW180	= 2,
		ImageRotation_CW270	= 3,
	};

	//============================================================

	// enum Overlay
	[Flags]
	public enum Overlay
	{
		/// <summary>
		/// None is zero, so (Overlays &amp; None) is always zero; compare Overlays to None directly
		/// to check for no overlays.
		/// </summary>
		None			= 0x00,
		DeviceName		= 0x01,
		CameraLocation	= 0x02,
		ImageTime		= 0x04,
		RecordingSymbol	= 0x08,
		Motion			= 0x10,
		LicensePlate	= 0x20,
		Analytics		= 0x40
	};

	//============================================================

	public interface IStream: IDisposable
	{
		event VoidHandler	ImageBoundChanged;
		event VoidHandler	AudioAvailable;
		event VoidHandler	AudioOutAvailable;


		/// <summary>
		/// Both getter and setter are marshalled as one-byte bools, through the return and param
		/// attribute targets.
		/// </summary>
		bool	Enable					{ [return:MarshalAs(UnmanagedType.U1)] get; [param:MarshalAs(UnmanagedType.U1)] set; }

		System.Drawing.Rectangle					SourceImageDimensions	{ get; }
		System.Drawing.Rectangle					DisplayedSourceRect		{ get; set; }
		System.Drawing.RectangleF					DisplayedSourceRectF	{ get; set; }
		ImageRotation								RotationOfImage			{ get; }

		//------------------------------------------------------------

		Overlay										Overlays				{ get; set; }

		//------------------------------------------------------------

		bool	AudioPresent			{ [return:MarshalAs(UnmanagedType.U1)] get; }
		/// <summary>
		/// The audio-in and audio-out pairs each split a read-only presence flag from a settable
		/// enable flag; AudioAvailable and AudioOutAvailable are the matching events.
		/// </summary>
		bool	EnableAudio				{ [return:MarshalAs(UnmanagedType.U1)] get; [param:MarshalAs(UnmanagedType.U1)] set; }

		bool	AudioOutPresent			{ [return:MarshalAs(UnmanagedType.U1)] get; }
		bool	EnableAudioOut			{ [return:MarshalAs(UnmanagedType.U1)] get; [param:MarshalAs(UnmanagedType.U1)] set; }

		//------------------------------------------------------------

		void			Move(System.Drawing.PointF relativePoint);

		/// <summary>
		/// ZoomIn and ZoomOut take the same relative point as Move, plus a float delta.
		/// </summary>
		void			ZoomIn(System.Drawing.PointF relativePoint, float delta);
		void			ZoomOut(System.Drawing.PointF relativePoint, float delta);

		//------------------------------------------------------------

		[return: MarshalAs(UnmanagedType.U1)]
		bool AdjustPlaybackStartTime(System.DateTime startTime, out System.DateTime adjustedStartTime);

		/// <summary>
		/// Like AdjustPlaybackStartTime, this returns a one-byte marshalled bool and passes the
		/// adjusted time back through an out parameter.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		bool AdjustPlaybackEndTime(System.DateTime endTime, out System.DateTime adjustedEndTime);
	}
}
