/*
 * Declares the delegate signatures used for events and callbacks. They range from parameterless
 * and string or uuid notifications to per-device manual-recording and motion state changes. Every
 * bool parameter carries MarshalAs U1, so it crosses into unmanaged code as a single byte.
 */
using System.Runtime.InteropServices;


namespace TorreVio
{
	//============================================================

	public delegate void VoidHandler();
	public delegate void StringHandler(string @string);
	public delegate void UuidHandler(string uuid);
	public delegate void Uuid2Handler(string uuid1, string uuid2);

	//============================================================

	public delegate void ManualRecordErrorHandler(string nvrUuid, string deviceId, [MarshalAs(UnmanagedType.U1)] bool bIsManuallyRecording, AvgError error);
	public delegate void ManualRecordStateChangeHandler(string nvrUuid, string deviceId, [MarshalAs(UnmanagedType.U1)] bool bIsManuallyRecording);
	public delegate void MotionDetectedStateChangeHandler(string nvrUuid, string deviceId, [MarshalAs(UnmanagedType.U1)] bool bIsMotionDetected);
}
