/*
 * Declares shared types of the TorreVio SDK namespace: result codes, entity kinds, enums with no
 * members, callback delegates, parameter classes with no members, and event category interfaces
 * that each extend IEvent.
 */
namespace TorreVio
{
	//============================================================

	// enum AvgError
	public enum AvgError
	{
		/// <summary>
		/// Every SDK call that returns an AvgError answers _NoError on success.
		/// </summary>
		_NoError			= 0,
		_Failure			= 1,
		/// <summary>
		/// AddNvr of SiteControlCenter returns this when no site server has the endpoint it is
		/// given, and then adds nothing.
		/// </summary>
		_NotFound			= 2,
		_NotSupported		= 3,
		/// <summary>
		/// CreateStreamWindow of SiteControlCenter returns this when the camera or the stream group
		/// is null, and leaves its out stream null.
		/// </summary>
		_InvalidParameter	= 4
	};

	// enum EntityType
	public enum EntityType
	{
		_Camera	= 0,
		_Ptz	= 1
	};

	// Enums whose members no caller names
	public enum AlarmType {};
	public enum AlarmState {};
	public enum AlarmAcknowledgePermission {};
	public enum AlarmAcknowledgeType {};
	public enum AlarmTriggerType {};
	public enum AuthenticationType {};
	public enum BackupState {};
	public enum BackupStateFlags {};
	public enum DataStoreClass {};
	public enum EventCategory {};
	public enum EventLinkMode {};

	//============================================================

	public delegate void BoolHandler(bool value);
	public delegate void BackupProgressChange(BackupState state, float percentComplete);
	public delegate void EventStreamerEventHandler(IEvent newEvent);

	//============================================================

	public class FormatParams {}
	public class ExportParams {}
	public class RequestParams {}
	public class NetworkInterfaceAddress {}

	//============================================================

	public interface IEventCategoryApplication: IEvent {}
	public interface IEventCategoryStorage: IEvent {}
	public interface IEventCategorySystem: IEvent {}
}
