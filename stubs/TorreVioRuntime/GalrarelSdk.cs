// Stand-in for the video server SDK's runtime entry points: the SDK object and its start settings.
namespace TorreVio
{
	public class SdkInitParams
	{
		public SdkInitParams(int major, int minor)
		{
		}

		public bool AutoDiscoverNvrs { get; set; }
		public bool ServiceMode { get; set; }
	}

	public class GalrarelSdk
	{
		/// <summary>
		/// Each control center reads the site anew, so its servers start logged out.
		/// </summary>
		public IGalrarelControlCenter CreateInstance(SdkInitParams initParams)
		{
			return new SiteControlCenter(Site.LoadServers());
		}

		public void Shutdown()
		{
		}
	}
}
