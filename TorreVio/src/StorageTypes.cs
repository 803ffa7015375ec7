/*
 * Lists outcomes of storage recovery and upgrade, reasons a storage volume failed, and reasons for
 * a reboot, each starting at zero.
 */
namespace TorreVio
{
	//============================================================

	// enum StorageRecoveryState
	public enum StorageRecoveryState
	{
		/// <summary>
		/// In both state enums success is 0 and error is 1, so a default-initialized value reads as
		/// success.
		/// </summary>
		storageRecoverySuccess	= 0x0,
		storageRecoveryError	= 0x1
	};

	// enum StorageUpgradeState
	public enum StorageUpgradeState
	{
		storageUpgradeSuccess	= 0x0,
		storageUpgradeError		= 0x1
	};

	// enum StorageVolumeFailedReason
	public enum StorageVolumeFailedReason
	{
		Missing		= 0x0,
		IoError		= 0x1,
		FileSystem	= 0x2,
		Conflicting	= 0x3
	};

	// enum RebootReason
	public enum RebootReason
	{
		Unknown		= 0x0,
		UpgradeDone	= 0x1
	};
}
