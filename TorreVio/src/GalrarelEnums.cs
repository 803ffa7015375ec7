namespace TorreVio
{
    /// <summary>
    /// The type of an event trigger
    /// </summary>
    public enum EventType
    {
        /// <summary>
        /// Returned for a code the values below do not list; it is the only negative member, so a
        /// check for "value &lt; 0" picks out exactly this case.
        /// </summary>
        Unknown                     = -1,

        // Alarm 
        AlarmRecordEnd              = 28679,
        /// <summary>
        /// Record start and end are adjacent, start one below end, the same pairing the Device
        /// block uses for its stop/start codes.
        /// </summary>
        AlarmRecordStart            = 28678,
        AlarmPurged                 = 28677,
        AlarmUnassigned             = 28676,
        AlarmAssigned               = 28675,
        AlarmTriggered              = 28674,
        AlarmAcknowledged           = 28673,

        // User category messages
        UserLogout                  = 24578,
        /// <summary>
        /// Login is one below logout, so the pair spans 24577–24578.
        /// </summary>
        UserLogin                   = 24577,

        // System category messages
        SystemServerConnectionLost  = 20497,
        SystemHardwareError         = 20496,
        SystemServerIncompatible    = 20495,
        SystemServerDisconnected    = 20494,
        SystemPluginLoadError       = 20491,
        SystemLowResources          = 20490,
        SystemNetInterfaceRemoved   = 20487,
        SystemNetInterfaceAdded     = 20486,
        SystemEmailError            = 20483,

        // Storage category messages
        StorageCreateBookmarkFailed = 16398,
        StorageVolumeRestored       = 16397,
        StorageVolumeFailed         = 16396,
        StorageWritesFailed         = 16395,
        StorageWritesBlocked        = 16394,
        StorageWriteQueueFull       = 16393,
        StorageRecoveryEnded        = 16392,
        StorageRecoveryStarted      = 16391,
        StorageUpgradeDataEnded     = 16390,
        StorageUpgradeDataStarted   = 16389,
        StorageBackupEnded          = 16388,
        StorageBackupStarted        = 16387,
        StorageLowDiskSpace         = 16386,
        StorageInitError            = 16385,

        // Device category messages
        DeviceTampering             = 12330,
        DeviceAnalyticsStop         = 12329,
        DeviceAnalyticsStart        = 12328,
        DevicePresetTourStopped     = 12327,
        DevicePresetTourStarted     = 12326,
        DeviceFailoverStopped       = 12323,
        DeviceFailoverStarted       = 12322,
        DevicePacketsRecovered      = 12321,
        DevicePacketsLost           = 12320,
        DeviceNoDataRecovered       = 12319,
        DeviceNoData                = 12318,
        DeviceConnectionRestored    = 12317,
        DeviceConnectionError       = 12316,
        DeviceCommunicationRestored = 12315,
        DeviceCommunicationLost     = 12314,
        DeviceTextTransactionEnd    = 12312,
        DeviceTextTransactionStart  = 12311,
        DeviceTextSourceEvent       = 12310,
        DeviceVideoSignalRestored   = 12309,
        DeviceVideoSignalLost       = 12308,
        DeviceRecordRestored        = 12307,
        DeviceRecordInterrupted     = 12306,
        DeviceRecordingStopped      = 12305,
        DeviceRecordingStarted      = 12304,
        DeviceMotionStop            = 12303,
        DeviceMotionStart           = 12302,
        DeviceLprPlateLost          = 12301,
        DeviceLprPlateFound         = 12300,
        DeviceLprMatch              = 12299,
        DeviceFwUpgradeStarted      = 12298,
        DeviceFwUpgradeError        = 12297,
        DeviceFwUpgradeDone         = 12296,
        DeviceDisconnected          = 12295,
        DeviceDigitalInputOn        = 12292,
        DeviceDigitalInputOff       = 12291,
        DeviceConnected             = 12289,
            
        // Database category messages
        DbEnvironmentDeleteWithDbs  = 8198,
        DbLost                      = 8197,
        DbReindex                   = 8196,
        DbEnvironmentDeleted        = 8194,
        DbEnvironmentRecovered      = 8193,

        // Application category messages
        ApplicationLicenseExpiry    = 4100,
        ApplicationBadShutdown      = 4099,
        ApplicationServerStop       = 4098,
        ApplicationServerStart      = 4097,
    };

    /// <summary>
    /// The numbers do not follow the listed order. Initializing (0) is the default of an
    /// uninitialized field. Completed (3) lies between Paused (2) and Stopped (4), so "state &gt;
    /// Executing" covers paused, finished and failed exports alike, not only terminal states.
    /// </summary>
    public enum ExportState
    {
        /// <summary>
        /// Failure has the highest value. Comparisons such as "state &gt;= Completed" therefore
        /// include Stopped and Failure as well.
        /// </summary>
        Failure = 5,
        Stopped = 4,
        Paused = 2,
        Completed = 3,
        Executing = 1,
        Initializing = 0,
    };

    /// <summary>
    /// AVE is 0, so an ExportType field that is never assigned selects AVE.
    /// </summary>
    public enum ExportType
    {
        // Export stream file format
        WAV = 7,     // Export as WAV file
        PDF = 6,     // Export as PDF
        PGM = 5,     // Export as PGM image sequence
        TIFF = 4,    // Export as TIFF image
        JPEG = 3,    // Export as JPEG image
        PNG = 2,     // Export as PNG image
        AVI = 1,     // Export as AVI file
        AVE = 0,     // Export as AVE file
    };

    /// <summary>
    /// Zero is 0, so a FocusDiscreteAction left at its default moves the lens to zero rather than
    /// doing nothing.
    /// </summary>
    public enum FocusDiscreteAction
    {
        Zero = 0,                 // Place the focus lens at zero (discrete focus)
        StepFar = 5,            // Step the focus lens farther in (discrete focus)
        StepNear = 4,            // Step the focus lens nearer in (discrete focus)
        JumpFar = 3,                // Jump the focus lens farther in (discrete focus)
        JumpNear = 2,                // Jump the focus lens nearer in (discrete focus)
        Infinity = 1,              // Place the focus at infinity (discrete focus)
    }

    /// <summary>
    /// A value type: ExportProgress is copied on every read of IExport.Progress and on every
    /// ExportProgressHandler call, so changing a copy does not touch the export's own counters.
    /// </summary>
    public struct ExportProgress
    {
        /// <summary>
        /// A double, so it can carry fractional percentages. IBackup.PercentComplete is a float
        /// instead.
        /// </summary>
        public double percent;
        public int count;
        /// <summary>
        /// Unsigned 64-bit, so it cannot go negative and does not overflow on exports larger than 4
        /// GiB.
        /// </summary>
        public ulong written;
    }

}
