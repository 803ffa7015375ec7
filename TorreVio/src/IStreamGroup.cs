/*
 * Controls a group of streams played together. It offers play, pause, single steps forward or
 * back, speed, repeat and seeking, along with InfoChanged and TimeChanged events and a write-only
 * FocusedStream. Positions are DateTime values; SetCurrentPositionWithBounds and
 * GetCurrentTimeBounds work with a minimum and maximum time around the current one.
 */
using System;
using System.Runtime.InteropServices;


namespace TorreVio
{
	//============================================================

	public enum PlaybackMode
	{
		Live		= 0x00,
		Recorded	= 0x01
	};

	//============================================================

	public interface IStreamGroup: IDisposable
	{
		event VoidHandler InfoChanged;

		void				Play();
		void				Pause();

		PlaybackMode		Mode		{ get; }


		bool				Repeat		{ [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

		event VoidHandler	TimeChanged;

		IStream				FocusedStream { set; }

		bool				IsPaused	{ [return: MarshalAs(UnmanagedType.U1)] get; }
		/// <summary>
		/// bFwd is a one-byte bool that picks the step direction.
		/// </summary>
		void				Step([MarshalAs(UnmanagedType.U1)] bool bFwd);
		double				Speed		{ get; set; }
		AvgError			SetCurrentPosition(System.DateTime dateTime);
		AvgError			SetCurrentPositionWithBounds(System.DateTime minTime, System.DateTime maxTime, System.DateTime currentTime);
		void				GetCurrentTimeBounds(out System.DateTime minTime, out System.DateTime maxTime);
		System.DateTime		CurrentPosition	{ get; }
	}
}
