// Stand-in for one video server of the site: it checks logins against the site's users and, once
// logged in, hands out its devices and their entities. Members that nothing calls throw
// NotSupportedException.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace TorreVio
{
	public class SiteNvr : INvr
	{
		private readonly Dictionary<string, string> _users;
		private readonly List<IDevice> _devices;

		public SiteNvr(string name, IPEndPoint endPoint, Dictionary<string, string> users, List<SiteDevice> devices)
		{
			Name = name;
			EndPoint = endPoint;
			_users = users;
			_devices = devices.Cast<IDevice>().ToList();
		}

		public IPEndPoint EndPoint { get; private set; }
		public string Name { get; private set; }
		public IPAddress Address => EndPoint.Address;
		public bool Authenticated { get; private set; }

		/// <summary>
		/// The server hands out its devices once a user is logged in.
		/// </summary>
		public bool Ready => Authenticated;

		public LoginResult Login(string userName, string passWord)
		{
			if (userName == null || !_users.ContainsKey(userName))
			{
				return LoginResult.ErrNoUser;
			}
			if (_users[userName] != passWord)
			{
				return LoginResult.ErrBadPassword;
			}
			Authenticated = true;
			return LoginResult.Successful;
		}

		public AvgError Logout()
		{
			Authenticated = false;
			return AvgError._NoError;
		}

		public List<IDevice> Devices => Authenticated ? new List<IDevice>(_devices) : new List<IDevice>();

		public IEntity GetEntityById(string deviceId)
		{
			return Devices.SelectMany(d => d.Entities).FirstOrDefault(e => e.DeviceId == deviceId);
		}

		public event VoidHandler InfoChanged;
		public event BoolHandler NvrReady;
		public event UuidHandler AlarmAdd;
		public event UuidHandler AlarmRemove;
		public event UuidHandler DeviceListAdd;
		public event UuidHandler SavedViewAdd;
		public event UuidHandler SavedViewRemove;
		public event UuidHandler TextSourceAdd;
		public event UuidHandler TextSourceRemove;
		public event UuidHandler BookmarkAdd;
		public event UuidHandler BookmarkRemove;

		public bool Online => throw new NotSupportedException();
		public bool IsShuttingDown => throw new NotSupportedException();
		public LoginResult Login(string userName, string passWord, uint reserved) => throw new NotSupportedException();
		public ILoginExInfo LoginExStart(string userName) => throw new NotSupportedException();
		public ILoginExInfo LoginExStart(string userName, uint reserved) => throw new NotSupportedException();
		public LoginResult LoginExEnd(ILoginExInfo loginExInfo, string hash, AuthenticationType authenticationType) => throw new NotSupportedException();
		public LoginResult LoginExEnd(ILoginExInfo loginExInfo, string hash) => throw new NotSupportedException();
		public bool HasAlarms => throw new NotSupportedException();
		public IAlarm GetAlarmById(string alarmId) => throw new NotSupportedException();
		public IAlarm GetAlarmByName(string alarmName) => throw new NotSupportedException();
		public List<IAlarm> Alarms => throw new NotSupportedException();
		public string Hostname => throw new NotSupportedException();
		public ushort Port => throw new NotSupportedException();
		public Version NvrSoftwareVersion => throw new NotSupportedException();
		public ILicenseAbilities License => throw new NotSupportedException();
		public IAudioInStream CreateAudioInStream(IEntityCamera camera, FormatParams @params) => throw new NotSupportedException();
		public DataStoreClass Class => throw new NotSupportedException();
		public string DataStoreUuid => throw new NotSupportedException();
		public string NvrUuid => throw new NotSupportedException();
		public bool Valid => throw new NotSupportedException();
		public Permissions CurrentPermissions => throw new NotSupportedException();
		public bool HasDevices => throw new NotSupportedException();
		public bool HasSavedViews => throw new NotSupportedException();
		public IDevice GetDeviceById(string deviceId) => throw new NotSupportedException();
		public ISavedView GetSavedViewById(string savedViewId) => throw new NotSupportedException();
		public IEntity GetEntityByLogicalId(uint logicalId) => throw new NotSupportedException();
		public List<ISavedView> SavedViews => throw new NotSupportedException();
		public ITextSource GetTextSourceById(string textSourceId) => throw new NotSupportedException();
		public List<ITextSource> TextSources => throw new NotSupportedException();
		public IBookmark GetBookmarkById(string bookmarkId) => throw new NotSupportedException();
		public List<IBookmark> Bookmarks => throw new NotSupportedException();
		public AvgError CreateBookmark(string bookmarkName, DateTime timeStampBegin, DateTime timeStampEnd, string description, bool bProtected, List<string> deviceIds) => throw new NotSupportedException();
		public AvgError DeleteBookmark(string bookmarkId) => throw new NotSupportedException();
		public IQueryContinuable QueryEventsAll(EventLinkMode eventLinkMode, bool bIncludeLinkedEvents) => throw new NotSupportedException();
		public IQuery QueryEventsTimeStamp(DateTime timeStampBegin, DateTime timeStampEnd, EventLinkMode eventLinkMode, bool bIncludeLinkedEvents) => throw new NotSupportedException();
		public IQuery QueryEventsType(DateTime timeStampBegin, DateTime timeStampEnd, EventLinkMode eventLinkMode, bool bIncludeLinkedEvents, List<EventType> eventTypes) => throw new NotSupportedException();
		public IQuery QueryEventsCategory(DateTime timeStampBegin, DateTime timeStampEnd, EventLinkMode eventLinkMode, bool bIncludeLinkedEvents, List<EventCategory> categories, List<EventType> filteredEvents) => throw new NotSupportedException();
		public IQuery QueryEventsDeviceId(DateTime timeStampBegin, DateTime timeStampEnd, EventLinkMode eventLinkMode, bool bIncludeLinkedEvents, List<string> deviceIds) => throw new NotSupportedException();
		public IQuery QueryEventsActive() => throw new NotSupportedException();
		public IQuery QueryRecordingEvents(DateTime timeStampBegin, DateTime timeStampEnd, List<string> deviceIds) => throw new NotSupportedException();
		public IQuery QueryTransactions(DateTime timeStampBegin, DateTime timeStampEnd, List<string> textSourceIds) => throw new NotSupportedException();
		public IQuery QueryTimelineEvents(DateTime timeStampBegin, DateTime timeStampEnd, List<string> deviceIds, TimelineEventPrecision precision) => throw new NotSupportedException();
		public IQuery QueryBookmarksAll() => throw new NotSupportedException();
		public IQuery QueryBookmarksIds(List<string> bookmarkIds) => throw new NotSupportedException();
		public IQuery QueryBookmarksTimeRange(DateTime timeStampBegin, DateTime timeStampEnd, string deviceId) => throw new NotSupportedException();
	}
}
