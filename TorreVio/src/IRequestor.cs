/*
 * Lets a caller issue numbered frame requests through Query and receive replies on
 * ResultFrameReceived. Each reply carries a requestId with its error code and frame, so it can be
 * paired with the ids the caller passed in.
 */
using System;
using System.Runtime.InteropServices;


namespace TorreVio
{
	//============================================================

	public delegate void RequestResultFrameHandler(uint requestId, AvgError error, IFrame frame);

	//============================================================

	public interface IRequestor: IDisposable
	{
		bool	IsBusy					{ [return:MarshalAs(UnmanagedType.U1)] get; }
		uint										OutstandingImageCount	{ get; }

		event RequestResultFrameHandler				ResultFrameReceived;

		void Query(uint requestId, RequestParams @params);
	}
}
