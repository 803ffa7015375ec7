/*
 * Lists user rights as single bits of a 64-bit Flags enum, from bit 0 for Common up to bit 50. A
 * user's whole set of rights fits in one ulong and is combined or tested with bitwise operators.
 */
using System;


namespace TorreVio
{
	//============================================================

	// enum Permissions
	[Flags]
	public enum Permissions : ulong
	{
		/// <summary>
		/// Each member is 1UL shifted by its bit index. For example, ViewLiveVideo |
		/// ViewRecordedVideo is binary 110, which is 6; test a single right with (value &amp;
		/// ViewLiveVideo) != 0.
		/// </summary>
		Common								= 1UL << 0,
		ViewLiveVideo						= 1UL << 1,
		ViewRecordedVideo					= 1UL << 2,
		ExportVideo							= 1UL << 3,
		AdministerUsersGroups				= 1UL << 4,
		ControlPtz							= 1UL << 5,
		LockPtz								= 1UL << 6,
		Backup								= 1UL << 7,
		ManualRecord						= 1UL << 8,
		SetupCameraGeneral					= 1UL << 9,
		SetupCameraNetwork					= 1UL << 10,
		SetupCameraImageAndDisplay			= 1UL << 11,
		SetupCameraCompressionImageRate		= 1UL << 12,
		SetupCameraImageDimensions			= 1UL << 13,
		SetupCameraMotionDetection			= 1UL << 14,
		SetupCameraPrivacyZones				= 1UL << 15,
		SetupCameraManualRecording			= 1UL << 16,
		SetupCameraDigitalIO				= 1UL << 17,
		SetupCameraMicrophone				= 1UL << 18,
		SetupServerGeneral					= 1UL << 19,
		SetupServerSchedule					= 1UL << 20,
		SetupServerRecordingAndBW			= 1UL << 21,
		SetupServerAlarms					= 1UL << 22,
		SetupServerScheduledBackup			= 1UL << 23,
		SetupServerPOSTransactions			= 1UL << 24,
		SetupServerLPR						= 1UL << 25,
		SetupServerEmail					= 1UL << 26,
		SetupServerRules					= 1UL << 27,
		ViewSystemLog						= 1UL << 28,
		ConnectDisconnectCamera				= 1UL << 29,
		ManageUserSessions					= 1UL << 30,
		/// <summary>
		/// From bit 31 upward the values no longer fit a positive int, hence the ulong base type
		/// and UL suffix. On plain int, 1 &lt;&lt; 32 would give 1, because C# masks the shift
		/// count to five bits.
		/// </summary>
		SetupCameraSpeaker					= 1UL << 31,
		UseDigitalOutputs					= 1UL << 32,
		UseMicrophones						= 1UL << 33,
		UseSpeakers							= 1UL << 34,
		DebugConsole						= 1UL << 35,
		DebugSnapshot						= 1UL << 36,
		ClusterManagement					= 1UL << 37,
		ManageMaps							= 1UL << 38,
		ManageWebLinks						= 1UL << 39,
		ManageSiteViews						= 1UL << 40,
		ManageSavedViews					= 1UL << 41,
		ManageVirtualMatrixViews			= 1UL << 42,
		InitiateCollaborationSession		= 1UL << 43,
		SetupClusterGeneral					= 1UL << 44,
		SettingsImportExport				= 1UL << 45,
		ViewServerStatus					= 1UL << 46,
		SetupLdap							= 1UL << 47,
		CameraAnalyticsTeach				= 1UL << 48,
		SetupRankHierarchies				= 1UL << 49,
		/// <summary>
		/// Bits 51 to 63 are free. Changing an existing shift would change the meaning of every
		/// mask built from these values, so new rights take the next unused bit.
		/// </summary>
		SetupCameraAnalytics				= 1UL << 50
	};
}
