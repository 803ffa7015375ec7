/*
 * Declares the public contract of a client library for networked recording servers and their
 * video, audio, event and storage data. IGalrarelControlCenter is the entry point: it adds and
 * removes servers (by hostname and port or by endpoint, synchronously or with
 * BeginAddNvr/EndAddNvr), lists them and any opened file archives, and creates stream groups,
 * streams, exports, requestors, event streamers, backups and resumed queries. Data stores expose
 * devices, text sources, bookmarks and query methods; devices own entities, of which cameras,
 * digital outputs and pan-tilt-zoom heads have their own interfaces. Events form a hierarchy:
 * IEvent holds the fields common to all, category interfaces add identifying fields, and per-type
 * interfaces add the payload of one EventType. Export and backup are disposable objects that must
 * be started explicitly with Start and report progress through events.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;

namespace TorreVio
{
    #region Delegates
    /// <summary>
    /// Signature of IExport.ProgressChanged. ExportProgress is a struct, so each handler receives
    /// its own copy of percent, count and written; changing it inside the handler does not change
    /// what the export reports later.
    /// </summary>
    public delegate void ExportProgressHandler( ExportState state, ExportProgress progress );
    #endregion // Delegates

    #region Interfaces

    /// <summary>
    /// Operations on an alarm are methods on the alarm itself. Of the five actions, only purge,
    /// trigger and acknowledge take a note, and acknowledge also needs an
    /// AlarmAcknowledgePermission value.
    /// </summary>
    public interface IAlarm
    {
        event VoidHandler InfoChanged;

        bool Valid { get; }
        bool IsAssignedToCurrentUser { get; }

        string ReportingNvrUuid { get; }
        string AlarmId { get; }
        string Name { get; }
        AlarmType Type { get; }
        AlarmState State { get; }
        DateTime TimeOfLastStateChange { get; }
        /// <summary>
        /// Device ids are plain strings, the same type that IDataStore.GetDeviceById and
        /// IDevice.DeviceId use, so an id from this list can be looked up there.
        /// </summary>
        List<string> AssociatedDeviceIds { get; }

        void PurgeAlarm( string note );
        void TriggerAlarm( string note );
        void AcknowledgeAlarm( AlarmAcknowledgePermission ackPermission, string note );
        void AssignAlarm();
        void UnassignAlarm();
    }

    /// <summary>
    /// Outgoing audio is pushed as raw byte arrays with SendData, which reports its outcome as an
    /// AvgError value. The instance is IDisposable, so callers must dispose it when they stop
    /// sending.
    /// </summary>
    public interface IAudioInStream : IDisposable
    {
        AvgError SendData( byte[] data );
        bool IsAudioOutEnabled();

        FormatParams AudioParams { get; }
    }

    public interface IGalrarelControlCenter : IDisposable
    {
        event UuidHandler NvrListAdd;
        event Uuid2Handler FileArchiveListAdd;

        /// <summary>
        /// Available to pass as the port argument of AddNvr(hostname, port) when the caller has no
        /// other port.
        /// </summary>
        int DefaultNvrPortNumber { get; }
        AvgError AddNvr( string hostname, int port );
        AvgError AddNvr( System.Net.IPEndPoint endPoint );
        /// <summary>
        /// The Begin/End pair follows the standard .NET asynchronous pattern: the IAsyncResult
        /// returned here must be passed to EndAddNvr to obtain the AvgError, and asyncState comes
        /// back as IAsyncResult.AsyncState inside the callback.
        /// </summary>
        IAsyncResult BeginAddNvr( string hostname, int port, AsyncCallback asyncCallback, object asyncState );
        IAsyncResult BeginAddNvr( IPEndPoint endPoint, AsyncCallback asyncCallback, object asyncState );
        AvgError EndAddNvr( IAsyncResult asyncResult );

        AvgError RemoveNvr( string nvrUuid );

        /// <summary>
        /// Servers can be found by uuid or by IPAddress; the address overload takes no port, unlike
        /// AddNvr.
        /// </summary>
        INvr GetNvr( string nvrUuid );
        INvr GetNvr( System.Net.IPAddress address );

        List<INvr> Nvrs { get; }
#pragma warning disable 1591
        bool HasNvrs { get; }

        bool HasFileArchives { get; }
        IFileArchive GetFileArchive( string dataStoreUuid );

        List<IFileArchive> FileArchives { get; }

        /// <summary>
        /// A stream group must exist before any stream, because both stream factories below take
        /// one. The created stream is returned through the out parameter and the return value
        /// carries only the status.
        /// </summary>
        IStreamGroup CreateStreamGroup( PlaybackMode playbackMode );
        AvgError CreateStreamWindow( IEntityCamera camera, IStreamGroup streamGroup, out IStreamWindow stream );
        /// <summary>
        /// Unlike CreateStreamWindow, this factory also takes the MediaCoding the caller wants to
        /// receive in its callbacks.
        /// </summary>
        AvgError CreateStreamCallback( IEntityCamera camera, IStreamGroup streamGroup, MediaCoding streamFrameType, out IStreamCallback stream );

        /// <summary>
        /// The export covers the range startTime to endTime of one camera and writes to outputName;
        /// the returned IExport does nothing until its Start is called.
        /// </summary>
        AvgError CreateExport( ExportParams exportParams, IEntityCamera camera, DateTime startTime, DateTime endTime, string outputName, out IExport exportInf );

        IRequestor CreateRequestor();
        IEventStreamer CreateEventStreamer();

        /// <summary>
        /// Returns the backup object directly instead of an AvgError status. Its Start must be
        /// called to begin; bDeleteOldest is passed through as given.
        /// </summary>
        IBackup CreateBackup( string nvrUuid, List<string> deviceIds, DateTime startTime, DateTime endTime, bool bDeleteOldest );

        /// <summary>
        /// The data store uuid returned here is the key that GetFileArchive takes to reach the
        /// opened archive.
        /// </summary>
        AvgError OpenFileArchive( string backupFile, out string dataStoreUuid );
        void CloseAllFileArchives();

        /// <summary>
        /// Takes a continuable query in string form, so a caller can store that string and resume
        /// the query later through this method.
        /// </summary>
        AvgError QueryContinue( string queryContinuableSerialized, out IQueryContinuable pContinuableQuery );


        
        /// <summary>
        /// Settable at the control center level, so the value applies to the whole instance rather
        /// than to a single stream.
        /// </summary>
        ulong SystemLimitedRxDataRate { get; set; }

        
        /// <summary>
        /// Gets or sets the quality compromise value for decompression
        /// </summary>
        ImageQuality DecompressionBias { get; set; }

        
        // Video viewing options
        bool Deinterlacing { get; set; }
        /// <summary>
        /// Like Deinterlacing and GlobalAudioVolume, this is one setting on the control center, not
        /// per stream window.
        /// </summary>
        bool Monochrome { get; set; }

        
        float GlobalAudioVolume { get; set; }
    }


    /// <summary>
    /// Created by IGalrarelControlCenter.CreateBackup. NvrUuid, DeviceIds, StartTime and EndTime
    /// have the same names and types as that method's arguments; State and PercentComplete can be
    /// polled, and ProgressChanged can be subscribed to instead.
    /// </summary>
    public interface IBackup : IDisposable
    {
        event BackupProgressChange ProgressChanged;

        
        /// <summary>
        /// Both Start and Abort return an AvgError status rather than a result object.
        /// </summary>
        AvgError Start();
        AvgError Abort();

        
        BackupState State { get; }
        float PercentComplete { get; }

        string NvrUuid { get; }
        List<string> DeviceIds { get; }
        DateTime StartTime { get; }
        DateTime EndTime { get; }
    }


    public interface IBookmark
    {
        event VoidHandler InfoChanged;

        
        bool Valid { get; }

        
        // Info access
        string BookmarkId { get; }
        string BookmarkName { get; }
        DateTime BookmarkStartTime { get; }
        DateTime BookmarkEndTime { get; }
        /// <summary>
        /// Corresponds to the bProtected argument of IDataStore.CreateBookmark.
        /// </summary>
        bool Protected { get; }
        string Description { get; }
        List<string> DeviceIds { get; }
        DateTime CreationTime { get; }
    }

     /// <summary>
     /// Column, Row, Width and Height are unsigned, so none can be negative. Cells are listed by
     /// ILayout.Cells.
     /// </summary>
     [Obsolete("Undocumented feature, do not use")]
    public interface ICell
    {
        uint Column { get; }
        uint Row { get; }
        uint Width { get; }
        uint Height { get; }
    }

    /// <summary>
    /// Base of IFileArchive as well, so an opened file archive offers the same devices, bookmarks
    /// and queries as a server data store.
    /// </summary>
    public interface IDataStore
    {
        event UuidHandler DeviceListAdd;

        [Obsolete("Undocumented feature, do not use")]
        event UuidHandler SavedViewAdd;

        [Obsolete("Undocumented feature, do not use")]
        event UuidHandler SavedViewRemove;
        /// <summary>
        /// Text sources and bookmarks have both add and remove events, while devices only have
        /// DeviceListAdd.
        /// </summary>
        event UuidHandler TextSourceAdd;
        event UuidHandler TextSourceRemove;
        event UuidHandler BookmarkAdd;
        event UuidHandler BookmarkRemove;


        DataStoreClass Class { get; }
        string DataStoreUuid { get; }
        string NvrUuid { get; }

        
        bool Valid { get; }
        Permissions CurrentPermissions { get; }

        
        bool HasDevices { get; }
        [Obsolete("Undocumented feature, do not use")]
        bool HasSavedViews { get; }

        
        IDevice GetDeviceById( string deviceId );
        [Obsolete("Undocumented feature, do not use")]
        ISavedView GetSavedViewById( string savedViewId );
        /// <summary>
        /// Entities can be looked up by their string id or by their unsigned logical id; the string
        /// parameter is named deviceId.
        /// </summary>
        IEntity GetEntityById( string deviceId );
        IEntity GetEntityByLogicalId( uint logicalId );

        List<IDevice> Devices { get; }
        [Obsolete("Undocumented feature, do not use")]
        List<ISavedView> SavedViews { get; }

        //text support
        ITextSource GetTextSourceById( string textSourceId );
        List<ITextSource> TextSources { get; }
        IBookmark GetBookmarkById( string bookmarkId );
        
        
        List<IBookmark> Bookmarks { get; }

        /// <summary>
        /// Returns only a status, not the new bookmark or its id; bookmark ids come from Bookmarks,
        /// GetBookmarkById or the bookmark queries.
        /// </summary>
        AvgError CreateBookmark( string bookmarkName, DateTime timeStampBegin, DateTime timeStampEnd, string description, bool bProtected, List<string> deviceIds );
        AvgError DeleteBookmark( string bookmarkId );

        
        /// <summary>
        /// The only query with no time bounds, and the only one that returns IQueryContinuable, so
        /// it can be resumed through IGalrarelControlCenter.QueryContinue.
        /// </summary>
        IQueryContinuable QueryEventsAll( EventLinkMode eventLinkMode, bool bIncludeLinkedEvents );
        /// <summary>
        /// These time-bounded queries return IQuery, which, unlike QueryEventsAll, cannot be passed
        /// to QueryContinue.
        /// </summary>
        IQuery QueryEventsTimeStamp( DateTime timeStampBegin, DateTime timeStampEnd, EventLinkMode eventLinkMode, bool bIncludeLinkedEvents );
        IQuery QueryEventsType( DateTime timeStampBegin, DateTime timeStampEnd, EventLinkMode eventLinkMode, bool bIncludeLinkedEvents, List<EventType> eventTypes);
        /// <summary>
        /// Takes two lists: the categories to include and a separate list of event types,
        /// filteredEvents.
        /// </summary>
        IQuery QueryEventsCategory( DateTime timeStampBegin, DateTime timeStampEnd, EventLinkMode eventLinkMode, bool bIncludeLinkedEvents, List<EventCategory> categories, List<EventType> filteredEvents );
        IQuery QueryEventsDeviceId( DateTime timeStampBegin, DateTime timeStampEnd, EventLinkMode eventLinkMode, bool bIncludeLinkedEvents, List<string> deviceIds );
        /// <summary>
        /// The only event query here with no arguments.
        /// </summary>
        IQuery QueryEventsActive();
        IQuery QueryRecordingEvents( DateTime timeStampBegin, DateTime timeStampEnd, List<string> deviceIds);
        IQuery QueryTransactions( DateTime timeStampBegin, DateTime timeStampEnd, List<string> textSourceIds );
        [Obsolete("Undocumented feature, do not use")]
        IQuery QueryTimelineEvents( DateTime timeStampBegin, DateTime timeStampEnd, List<string> deviceIds, TimelineEventPrecision precision );

        
        IQuery QueryBookmarksAll();
        IQuery QueryBookmarksIds( List<string> bookmarkIds );
        /// <summary>
        /// Filters by a single device id, unlike the list arguments of the event queries.
        /// </summary>
        IQuery QueryBookmarksTimeRange( DateTime timeStampBegin, DateTime timeStampEnd, string deviceId );

        
    }

    /// <summary>
    /// A device groups one or more entities, reachable through Entities or the two lookups; each
    /// IEntity points back through ParentDevice.
    /// </summary>
    public interface IDevice
    {
        event UuidHandler EntityListAdd;
        event VoidHandler InfoChanged;
        
        bool Valid { get; }

        
        string DeviceId { get; }
        string Name { get; }
        string DisplayName { get; }
        string Description { get; }
        string Location { get; }
        string SerialNumber { get; }
        string Manufacturer { get; }
        string Model { get; }
        string ReportingNvrUuid { get; }
        string ReportingDataStoreUuid { get; }
        Permissions ReportingNvrPermissions { get; }

        
        bool Connected { get; }

        
        /// <summary>
        /// Same two lookups as on IDataStore, limited here to this device's entities.
        /// </summary>
        IEntity GetEntityById( string deviceId );
        IEntity GetEntityByLogicalId( uint logicalId );
        
        List<IEntity> Entities { get; }
    }

    /// <summary>
    /// Carried by IEventSystemEmailError together with the SMTP settings in use.
    /// </summary>
    public interface IEmailMessage
    {
        List <string> To { get; }
        List <string> CC { get; }
        List <string> Bcc { get; }
        string Subject { get; }
        string Body { get; }

    }
    /// <summary>
    /// Common view of anything a device exposes; the specialised interfaces below extend it.
    /// </summary>
    public interface IEntity
    {
        event VoidHandler InfoChanged;

        EntityType Type { get; }
        
        bool Valid { get; }
        bool Enabled { get; }
        string DeviceId { get; }
        uint LogicalId { get; }
        string Name { get; }
        string DisplayName { get; }
        string Description { get; }
        string Location { get; }
        string ReportingNvrUuid { get; }
        string ReportingDataStoreUuid { get; }
        Permissions ReportingNvrPermissions { get; }
        IDevice ParentDevice { get; }
    }

    /// <summary>
    /// Manual recording and motion state are available both as properties and as change events.
    /// </summary>
    public interface IEntityCamera : IEntity
    {
        event ManualRecordStateChangeHandler ManualRecordStateChange;
        event ManualRecordErrorHandler ManualRecordError;
        event MotionDetectedStateChangeHandler MotionDetectedStateChange;

        
        Size DefaultImageSize { get; }

        
        /// <summary>
        /// Returns the pan-tilt-zoom entity that drives this camera, typed as IEntityPtz.
        /// </summary>
        IEntityPtz GetControllingPtz();

        
        bool IsManualRecord { get; }
        /// <summary>
        /// Returns nothing; the result is visible through IsManualRecord, ManualRecordStateChange
        /// and ManualRecordError.
        /// </summary>
        void SetManualRecord( bool bEnableManualRecord );
        bool IsMotionDetected { get; }

        bool HasRecordedData { get; }
    }

    /// <summary>
    /// Triggering is the only action a digital output offers, and it reports its outcome as an
    /// AvgError value.
    /// </summary>
    public interface IEntityDigitalOutput : IEntity
    {
        AvgError Trigger();
    }

    /// <summary>
    /// Control is guarded by a lock: PtzControlsLocked, HasPtzControlsLock and the bool results of
    /// Acquire and Release let a caller check the lock before sending movement commands.
    /// </summary>
    public interface IEntityPtz : IEntity
    {
        
        bool PtzControlsLocked { get; }
        bool PtzControlsAvailable { get; }
        bool HasPtzControlsLock { get; }

        bool AcquirePtzControlsLock();
        bool ReleasePtzControlsLock();

        PtzCapapabilities Capabilities { get; }
        List<PtzPreset> Presets { get; }

        
        /// <summary>
        /// Continuous movements come in start/stop pairs: MovePanTilt and StopPanTilt, MoveIris and
        /// StopIris, MoveZoom and StopZoom, MoveFocus and StopFocus. The bool arguments pick the
        /// direction.
        /// </summary>
        AvgError MovePanTilt( PanTiltDirection direction, float velocity );
        AvgError StopPanTilt();
        
        AvgError PtzContinuous( PtzMovement movement, float pan, float tilt, float zoom );
        AvgError PtzRelative( PtzMovement movement, float pan, float tilt, float zoom, float panSpeed, float tiltSpeed, float zoomSpeed );
        AvgError PtzRelativeFov( RectangleF roi );
        AvgError PtzAbsolute( PtzMovement movement, float pan, float tilt, float zoom, float panSpeed, float tiltSpeed, float zoomSpeed );
        
        AvgError MoveIris( bool bOpen );
        AvgError StopIris();
        
        AvgError MoveZoom( bool bZoomIn );
        AvgError StopZoom();
        
        AvgError MoveFocus( bool bFocusNear );

        AvgError StopFocus();
        /// <summary>
        /// Takes one FocusDiscreteAction value, such as StepNear (4) or Infinity (1).
        /// </summary>
        AvgError MoveFocusDiscrete( FocusDiscreteAction focus );
        
        /// <summary>
        /// Preset and pattern indexes are bytes, so only 0 to 255 can be addressed.
        /// </summary>
        AvgError DoPtzPresetAction( PtzPresetAction action, byte presetIndex );
        AvgError DoPtzPatternAction( PtzPatternAction action, byte patternIndex );
        
        AvgError DisplayOSD();
    }

    /// <summary>
    /// Base of every event interface. Type holds one EventType value, and callers cast to the
    /// matching per-type interface for extra fields.
    /// </summary>
    public interface IEvent
    {
        EventType Type { get; }
        string NvrUuid { get; }
        EventCategory Category { get; }
        EventLinkMode LinkMode { get; }
        DateTime TimeStamp { get; }
        string Name { get; }
        string Message { get; }
        EventType LinkedEventType { get; }
    }

    /// <summary>
    /// Alarm event interfaces derive from IEventCategoryAlarm, so each also carries AlarmId and
    /// AlarmName.
    /// </summary>
    public interface IEventAlarmAcknowledged : IEventCategoryAlarm
    {
        AlarmAcknowledgeType AcknowledgementType { get; }
        string Note { get; }
        DateTime AcknowledgementTimeStamp { get;  }
    }

    public interface IEventAlarmAssigned : IEventCategoryAlarm
    {
        string UserId { get; }
        string UserName { get; }
    }

    public interface IEventAlarmPurged : IEventCategoryAlarm
    {
        /// <summary>
        /// Marked obsolete; the attribute message says purging has no note.
        /// </summary>
        [Obsolete("This property is deprecated. Purging an alarm does not have an associated note.")]
        string Note { get; }
    }

    public interface IEventAlarmTriggered : IEventCategoryAlarm
    {
        AlarmTriggerType TriggerType { get; }
        DateTime TriggerTimeStamp { get; }
    }

    /// <summary>
    /// The remaining counts are ushort, so each lies between 0 and 65535.
    /// </summary>
    public interface IEventApplicationLicenseExpiry : IEventCategoryApplication
    {
        bool IsValid { get; }
        int DaysTillExpiry { get; }
        ushort RemainingDeviceConnections { get; }
        ushort RemainingLANClients { get; }
        ushort RemainingLprChannels { get; }
        ushort RemainingSdkClients { get; }
        ushort RemainingIntegrationClients { get; }
        ushort RemainingAudioChannels { get; }
        ushort RemainingTextTransactSources { get; }
    }

    public interface IEventCategoryAlarm : IEvent
    {
        string AlarmId { get; }
        string AlarmName { get; }
    }
    public interface IEventCategoryDatabase : IEvent
    {
        string DatabaseName { get; }
    }

    /// <summary>
    /// Device event interfaces derive from this, so each carries DeviceId and DeviceName.
    /// </summary>
    public interface IEventCategoryDevice : IEvent
    {
        string DeviceId { get; }
        string DeviceName { get; }
    }

    public interface IEventCategoryUser : IEvent
    {
        string UserId { get; }
        string UserName { get; }
        string ClientUuid { get; }
        string ClientName { get; }
    }

    /// <summary>
    /// Analytics start and stop events have the same shape, a single analytic event name.
    /// </summary>
    public interface IEventDeviceAnalyticsStart : IEventCategoryDevice
    {
        string AnalyticEventName { get; }
    }

    public interface IEventDeviceAnalyticsStop : IEventCategoryDevice
    {
        string AnalyticEventName { get; }
    }

    public interface IEventDeviceCommunicationLost : IEventCategoryDevice
    {
        RebootReason Reason { get; }
    }

    public interface IEventDeviceFailoverStarted : IEventCategoryDevice
    {
        byte FailoverLevel { get; }
    }

    /// <summary>
    /// All three plate events report Confidence as a float; a match also holds both the detected
    /// plate and the candidate it was compared with.
    /// </summary>
    public interface IEventDeviceLprMatch : IEventCategoryDevice
    {
        string DetectedLicensePlate { get; }
        string CandidateLicensePlate { get; }
        float Confidence { get; }
    }

    public interface IEventDeviceLprPlateFound : IEventCategoryDevice
    {
        string LicensePlateString { get; }
        float Confidence { get; }
    }

    public interface IEventDeviceLprPlateLost : IEventCategoryDevice
    {
        string LicensePlateString { get; }
        float Confidence { get; }
    }

    public interface IEventDeviceNoData : IEventCategoryDevice
    {
        TimeSpan NoDataDuration { get; }
    }

    /// <summary>
    /// Adds LostPercentage to the NoDataDuration also found on IEventDeviceNoData.
    /// </summary>
    public interface IEventDevicePacketsLost : IEventCategoryDevice
    {
        TimeSpan NoDataDuration { get; }
        float LostPercentage { get; }
    }

    public interface IEventDevicePresetTourStarted : IEventCategoryDevice
    {
        ushort PresetTourLogicalId { get; }
    }

    public interface IEventDeviceRecordInterrupted : IEventCategoryDevice
    {
        /// <summary>
        /// Typed as ValueType, so the value arrives boxed and the caller must check its runtime
        /// type and unbox it before use.
        /// </summary>
        ValueType LastRecordingTime { get; }
    }

    public interface IEventDeviceRecordingStarted : IEventCategoryDevice
    {
        DateTime EventTimeStamp { get; }
    }

    public interface IEventDeviceRecordingStopped : IEventCategoryDevice
    {
        DateTime EventTimeStamp { get; }
    }

    /// <summary>
    /// Ties a line to a transaction: TransactionId is a ulong and LineNumber an int.
    /// </summary>
    public interface IEventDeviceTextSourceEvent : IEventCategoryDevice
    {
        string TextSourceId { get; }
        ulong TransactionId { get; }
        int LineNumber { get; }
    }

    public interface IEventDeviceTextTransactionEnd : IEventCategoryDevice
    {
        string TextSourceId { get; }
    }

    public interface IEventDeviceTextTransactionStart : IEventCategoryDevice
    {
        string TextSourceId { get; }
    }

    public interface IEventStorageBackupEnded : IEventCategoryStorage
    {
        BackupStateFlags Flags { get; }
    }

    public interface IEventStorageBackupStarted : IEventCategoryStorage
    {
        bool ScheduledBackup { get; }
    }

    public interface IEventStorageCreateBookmarkFailed : IEventCategoryStorage
    {
        string BookmarkName { get; }
    }

    public interface IEventStorageLowDiskSpace : IEventCategoryStorage
    {
        string VolumeRoot { get; }
        float PercentOfTargetSize { get; }
    }

    public interface IEventStorageRecoveryEnded : IEventCategoryStorage
    {
        StorageRecoveryState State { get; }
    }

    public interface IEventStorageUpgradeDataEnded : IEventCategoryStorage
    {
        StorageUpgradeState State { get; }
    }

    public interface IEventStorageVolumeFailed : IEventCategoryStorage
    {
        string VolumePath { get; }
        StorageVolumeFailedReason Reason { get; }
    }

    public interface IEventStorageVolumeRestored : IEventCategoryStorage
    {
        string VolumePath { get; }
    }

    /// <summary>
    /// Carries an IsBlocked flag, while the separate writes-blocked event below has the same
    /// DeviceId and BeginTime without it.
    /// </summary>
    public interface IEventStorageWriteQueueFull : IEventCategoryStorage
    {
        string DeviceId { get; }
        DateTime BeginTime { get; }
        bool IsBlocked { get; }
    }

    public interface IEventStorageWritesBlocked : IEventCategoryStorage
    {
        string DeviceId { get; }
        DateTime BeginTime { get; }
    }

    public interface IEventStorageWritesFailed : IEventCategoryStorage
    {
        string DeviceId { get; }
        string VolumePath { get; }
        UInt32 NumFailed { get; }
    }

    /// <summary>
    /// Created by IGalrarelControlCenter.CreateEventStreamer; NewEvent delivers events between
    /// Start and Stop, and the streamer must be disposed when no longer needed.
    /// </summary>
    public interface IEventStreamer : IDisposable
    {
        event EventStreamerEventHandler NewEvent;

        void Start();
        void Stop();
    }

    public interface IEventSystemEmailError : IEventCategorySystem
    {
        IEmailMessage Email { get; }
        ISmtpSettings Smtp { get; }
    }

    public interface IEventSystemHardwareError : IEventCategorySystem
    {
        string Description { get; }
        string TrapObjectId { get; }
        string ObjectId { get; }
    }

    public interface IEventSystemNetInterfaceAdded : IEventCategorySystem
    {
        INetworkInterface Interface { get; }
    }

    /// <summary>
    /// Counterpart of IEventSystemNetInterfaceAdded, with the same Interface property.
    /// </summary>
    public interface IEventSystemNetworkInterfaceRemoved : IEventCategorySystem
    {
        INetworkInterface Interface { get; }
    }

    public interface IEventSystemPluginLoadError : IEventCategorySystem
    {
        string PluginName { get; }
    }

    public interface IEventSystemServerConnectionLost : IEventCategorySystem
    {
        string ServerName { get; }
    }
    public interface IEventSystemServerDisconnected : IEventCategorySystem
    {
        string ServerName { get; }
    }
    public interface IEventSystemServerIncompatible : IEventCategorySystem
    {
        string ServerName { get; }

    }

    /// <summary>
    /// Created by IGalrarelControlCenter.CreateExport. Start, Stop, Pause and Resume each return a
    /// status; State, Progress and Error can be read at any time, and ProgressChanged pushes state
    /// and progress together.
    /// </summary>
    public interface IExport : IDisposable
    {
        event ExportProgressHandler ProgressChanged;

        AvgError Start();
        AvgError Stop();
        AvgError Pause();
        AvgError Resume();

        ExportState State { get;}
        ExportProgress Progress { get; }
        AvgError Error { get; }
    }

    /// <summary>
    /// Obtained through OpenFileArchive and GetFileArchive; Close returns a status and IsOpen
    /// reports whether it is still open.
    /// </summary>
    public interface IFileArchive : IDataStore
    {
        event VoidHandler InfoChanged;

        AvgError Close();

        bool IsOpen { get; }
        string FileArchivePath { get; }
    }

    /// <summary>
    /// A frame can be read as a byte array or as a Stream; it is IDisposable, so callers must
    /// dispose it when done.
    /// </summary>
    public interface IFrame : IDisposable
    {
        MediaCoding Type { get; }
        DateTime Timestamp { get; }
        byte[] GetAsArray();
        Stream GetAsStream();
    }

    /// <summary>
    /// Kept separate from IFrame so that only frame types that implement it, such as
    /// IFrameImageRaw, offer a Bitmap.
    /// </summary>
    public interface IFrameBitmapRepresentation
    {
        Bitmap GetBitmap();
    }

    public interface IFrameImage : IFrame
    {
        TimeSpan ExposureTime { get; }
        Size Size { get; }
        RectangleF SourceRoiF { get; }
        Rectangle SourceRoi { get; }
        Size SourceSize { get; }
    }

    /// <summary>
    /// Adds pixel data conversion to the image frame; the parameterless GetAsArray and GetAsStream
    /// from IFrame remain available.
    /// </summary>
    public interface IFrameImageRaw : IFrameImage, IFrameBitmapRepresentation
    {
        
        PixelFormat DefaultPixelFormat { get; }

        /// <summary>
        /// Stride is the row length in bytes and is limited by UInt16 to 65535; for example, a
        /// 640-pixel row in a 24-bit format needs at least 640 × 3 = 1920 bytes.
        /// </summary>
        byte[] GetAsArray( PixelFormat format, UInt16 stride );
        Stream GetAsStream( PixelFormat format, UInt16 stride );
    }

    /// <summary>
    /// Marked obsolete; Rows and Columns give the grid size and Cells its cells.
    /// </summary>
    [Obsolete("Undocumented feature, do not use")]
    public interface ILayout
    {
        uint Rows { get; }
        uint Columns { get; }
        string Description { get; }
        List<ICell> Cells { get; }
    }

    public interface ILicenseAbilities
    {
        event VoidHandler InfoChanged;

        
        bool Valid { get; }
        uint Class { get; }
        string VendorId { get; }

        bool Gateway { get; }
    }

    public interface ILoginExInfo
    {
        LoginResult Result { get; }
        string Nonce { get; }
        AuthenticationType AuthenticationTypes { get; }
    }

    public interface INetworkInterface
    {
        /// <summary>
        /// A type nested inside an interface needs C# 8 or later; outside this interface it is
        /// named INetworkInterface.NetworkInterfaceType, which keeps it apart from the .NET type of
        /// the same name.
        /// </summary>
        enum NetworkInterfaceType
        {
            Other = 0,                    // Unknown
            Localhost = 1,               // Localhost
            Ethernet = 2,                // IEEE 802.3
            IEEE80211 = 3,             // IEEE 802.11
            IEEE1394 = 4,                // IEEE 1394
            Loopback = 5,               // Loopback
            TokenRing = 6,              // Token Ring
            PPP = 7,                      // PPP
            ATM = 8,                      // ATM
            Tunnel = 9                    // IP-in-IP Tunnel
        }

        
        NetworkInterfaceType InterfaceType { get; }
        /// <summary>
        /// Speed is in bits per second but the capacities below are in bytes per second; divide by
        /// 8 before comparing, for example 1,000,000,000 bits/s equals 125,000,000 bytes/s.
        /// </summary>
        ulong InterfaceSpeedBitsPerSec { get; }
        UInt16 MTUBits { get; }
        ulong RxCapacityBytesPerSec { get; }
        ulong TxCapacityBytesPerSec { get; }

        /// <summary>
        /// Addresses use the NetworkInterfaceAddress type, while gateways are plain IPAddress
        /// values.
        /// </summary>
        List<NetworkInterfaceAddress> Addresses { get; }
        List<IPAddress> Gateways { get; }

        string Name { get; }
        string Description { get; }
        string FriendlyName { get; }
        string PhysicalAddress { get; }
    }
    #endregion //Interfaces
}
