// Stand-in for the video server SDK's control center: it connects to the site's servers and makes
// stream groups and stream windows. Members that nothing calls throw NotSupportedException.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace TorreVio
{
	public class SiteControlCenter : IGalrarelControlCenter
	{
		private readonly List<SiteNvr> _siteServers;
		private readonly List<INvr> _nvrs = new List<INvr>();

		public SiteControlCenter(List<SiteNvr> siteServers)
		{
			_siteServers = siteServers;
		}

		public event UuidHandler NvrListAdd;
		public event Uuid2Handler FileArchiveListAdd;

		/// <summary>
		/// Connects to the site's server at that address and port; there is none, nothing is added.
		/// </summary>
		public AvgError AddNvr(IPEndPoint endPoint)
		{
			var server = _siteServers.FirstOrDefault(s => s.EndPoint.Equals(endPoint));
			if (server == null)
			{
				return AvgError._NotFound;
			}
			if (!_nvrs.Contains(server))
			{
				_nvrs.Add(server);
			}
			return AvgError._NoError;
		}

		public INvr GetNvr(IPAddress address)
		{
			return _nvrs.FirstOrDefault(n => n.Address.Equals(address));
		}

		public IStreamGroup CreateStreamGroup(PlaybackMode playbackMode)
		{
			return new SiteStreamGroup(playbackMode);
		}

		public AvgError CreateStreamWindow(IEntityCamera camera, IStreamGroup streamGroup, out IStreamWindow stream)
		{
			stream = null;
			if (camera == null || streamGroup == null)
			{
				return AvgError._InvalidParameter;
			}
			stream = new SiteStreamWindow(camera, streamGroup);
			return AvgError._NoError;
		}

		public void Dispose()
		{
			foreach (var nvr in _nvrs)
			{
				nvr.Logout();
			}
			_nvrs.Clear();
		}

		public int DefaultNvrPortNumber => throw new NotSupportedException();
		public AvgError AddNvr(string hostname, int port) => throw new NotSupportedException();
		public IAsyncResult BeginAddNvr(string hostname, int port, AsyncCallback asyncCallback, object asyncState) => throw new NotSupportedException();
		public IAsyncResult BeginAddNvr(IPEndPoint endPoint, AsyncCallback asyncCallback, object asyncState) => throw new NotSupportedException();
		public AvgError EndAddNvr(IAsyncResult asyncResult) => throw new NotSupportedException();
		public AvgError RemoveNvr(string nvrUuid) => throw new NotSupportedException();
		public INvr GetNvr(string nvrUuid) => throw new NotSupportedException();
		public List<INvr> Nvrs => throw new NotSupportedException();
		public bool HasNvrs => throw new NotSupportedException();
		public bool HasFileArchives => throw new NotSupportedException();
		public IFileArchive GetFileArchive(string dataStoreUuid) => throw new NotSupportedException();
		public List<IFileArchive> FileArchives => throw new NotSupportedException();
		public AvgError CreateStreamCallback(IEntityCamera camera, IStreamGroup streamGroup, MediaCoding streamFrameType, out IStreamCallback stream) => throw new NotSupportedException();
		public AvgError CreateExport(ExportParams exportParams, IEntityCamera camera, DateTime startTime, DateTime endTime, string outputName, out IExport exportInf) => throw new NotSupportedException();
		public IRequestor CreateRequestor() => throw new NotSupportedException();
		public IEventStreamer CreateEventStreamer() => throw new NotSupportedException();
		public IBackup CreateBackup(string nvrUuid, List<string> deviceIds, DateTime startTime, DateTime endTime, bool bDeleteOldest) => throw new NotSupportedException();
		public AvgError OpenFileArchive(string backupFile, out string dataStoreUuid) => throw new NotSupportedException();
		public void CloseAllFileArchives() => throw new NotSupportedException();
		public AvgError QueryContinue(string queryContinuableSerialized, out IQueryContinuable pContinuableQuery) => throw new NotSupportedException();
		public ulong SystemLimitedRxDataRate { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
		public ImageQuality DecompressionBias { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
		public bool Deinterlacing { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
		public bool Monochrome { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
		public float GlobalAudioVolume { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
	}
}
