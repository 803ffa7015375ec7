// Stand-in for the video server itself: the servers, users, devices, cameras and PTZ units of a
// site, read from the XML file that the environment variable GALRAREL_SITE names. Every server
// sits on this machine. The file looks like:
// <site>
//   <server address="127.0.0.1" port="38880" name="Main">
//     <user name="admin" password="secret" />
//     <device name="Lobby" description="Front door" valid="true">
//       <camera id="cam-1" name="Lobby cam" logicalid="1" enabled="true" width="640" height="480" recorded="false" />
//       <ptz id="ptz-1" logicalid="2" capabilities="HasPanTilt, HasZoomControl, HasPresets">
//         <preset index="1" name="Door" />
//       </ptz>
//     </device>
//   </server>
// </site>
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Linq;

namespace TorreVio
{
	public static class Site
	{
		public const string SiteFileVariable = "GALRAREL_SITE";

		/// <summary>
		/// The servers of the site file, each with its own fresh state. No variable or no file
		/// gives a site with no servers.
		/// </summary>
		public static List<SiteNvr> LoadServers()
		{
			var path = Environment.GetEnvironmentVariable(SiteFileVariable);
			if (string.IsNullOrEmpty(path) || !File.Exists(path))
			{
				return new List<SiteNvr>();
			}
			return XDocument.Load(path).Root.Elements("server").Select(ParseServer).ToList();
		}

		private static SiteNvr ParseServer(XElement server)
		{
			var users = server.Elements("user").ToDictionary(u => (string)u.Attribute("name"), u => (string)u.Attribute("password"));
			var devices = server.Elements("device").Select(ParseDevice).ToList();
			return new SiteNvr((string)server.Attribute("name"),
				new IPEndPoint(IPAddress.Parse((string)server.Attribute("address")), (int)server.Attribute("port")),
				users, devices);
		}

		private static SiteDevice ParseDevice(XElement device)
		{
			var name = (string)device.Attribute("name");
			var entities = new List<IEntity>();
			foreach (var camera in device.Elements("camera"))
			{
				entities.Add(new SiteCamera((string)camera.Attribute("name") ?? name, (string)camera.Attribute("id"), (uint?)camera.Attribute("logicalid") ?? 0,
					(bool?)camera.Attribute("enabled") ?? true,
					new System.Drawing.Size((int?)camera.Attribute("width") ?? 0, (int?)camera.Attribute("height") ?? 0),
					(bool?)camera.Attribute("recorded") ?? false));
			}
			foreach (var ptz in device.Elements("ptz"))
			{
				var capabilities = (PtzCapapabilities)Enum.Parse(typeof(PtzCapapabilities), (string)ptz.Attribute("capabilities") ?? "None");
				var presets = ptz.Elements("preset").Select(p => new PtzPreset { index = (uint)p.Attribute("index"), name = (string)p.Attribute("name") });
				entities.Add(new SitePtz(name, (string)ptz.Attribute("id"), (uint?)ptz.Attribute("logicalid") ?? 0, capabilities, presets.ToList()));
			}
			return new SiteDevice(name, (string)device.Attribute("description") ?? string.Empty,
				(bool?)device.Attribute("valid") ?? true, entities);
		}
	}
}
