/*
 * Extends IStream so frames can be pulled by code rather than shown. Callers set the frame coding,
 * output size, aspect-ratio correction and encode quality, then fetch frames either at once with
 * GetFrame or through the Begin/End/Cancel asynchronous pattern. MediaCoding and PixelFormat
 * describe frame formats.
 */
using System;
using System.Runtime.InteropServices;


namespace TorreVio
{
	//============================================================

	public enum MediaCoding
	{
		Unknown	= 0x00,
		/// <summary>
		/// Values are not contiguous (Raw is 0x100, Jpeg 0x103), so do not treat them as small
		/// indexes.
		/// </summary>
		Raw		= 0x100,
		Jpeg	= 0x103
	};

	//============================================================

	public enum PixelFormat
	{
		Unknown	= 0x00,
		Gray8	= 0x01,
		RGB24	= 0x02,
		RGB32	= 0x03
	};

	//============================================================

	public interface IStreamCallback: IStream
	{
		//--------------------------------------------------

		bool	QueueingEnabled					{ [return:MarshalAs(UnmanagedType.U1)] get; [param:MarshalAs(UnmanagedType.U1)] set; }

		MediaCoding									StreamFrameType					{ get; set; }
		System.Drawing.Size							OutputSize						{ get; set; }
		bool	AspectRatioCorrectionEnabled	{ [return:MarshalAs(UnmanagedType.U1)] get; [param:MarshalAs(UnmanagedType.U1)] set; }

		float										EncodeQuality					{ get; set; }

		//--------------------------------------------------

		IFrame						GetFrame(System.TimeSpan timeout);
		/// <summary>
		/// The IAsyncResult returned here is what EndGetFrame takes to obtain the frame, and what
		/// CancelGetFrame takes to abandon the wait.
		/// </summary>
		System.IAsyncResult			BeginGetFrame(System.TimeSpan timeout, System.AsyncCallback asyncCallback, object asyncState);
		IFrame						EndGetFrame(System.IAsyncResult asyncResult);
		[return: MarshalAs(UnmanagedType.U1)] bool				CancelGetFrame(System.IAsyncResult asyncResult);
	}
}
