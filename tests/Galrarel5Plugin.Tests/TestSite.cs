using System;
using System.IO;
using Galrarel5Plugin.Models;
using TorreVio;

namespace Galrarel5Plugin.Tests
{
    /// <summary>
    /// Writes the site the SDK stand-in serves, once for all tests: one server on this machine with
    /// a PTZ camera that can move diagonally, a camera whose PTZ can only zoom, and an invalid
    /// device. A second server with the same user sits on ::1, so "localhost" reaches a server
    /// whichever of the two addresses it resolves to first.
    /// </summary>
    public static class TestSite
    {
        public const string Host = "127.0.0.1";
        public const string User = "operator";
        public const string Password = "secret";

        private const string Xml = @"<site>
  <server address=""127.0.0.1"" port=""38880"" name=""Main"">
    <user name=""operator"" password=""secret"" />
    <device name=""Lobby"" description=""Front door"">
      <camera id=""cam-lobby"" logicalid=""7"" width=""640"" height=""480"" recorded=""true"" />
      <ptz id=""ptz-lobby"" logicalid=""8"" capabilities=""HasPanTilt, HasSimPanTilt, HasZoomControl, HasPresets"">
        <preset index=""3"" name=""Gate"" />
        <preset index=""5"" name=""Desk"" />
      </ptz>
    </device>
    <device name=""Yard"" description=""Back yard"">
      <camera id=""cam-yard"" logicalid=""9"" enabled=""false"" />
      <ptz id=""ptz-yard"" logicalid=""10"" capabilities=""HasZoomControl, HasPresets"">
        <preset index=""1"" name=""Wide"" />
      </ptz>
    </device>
    <device name=""Broken"" valid=""false"">
      <camera id=""cam-broken"" />
    </device>
  </server>
  <server address=""::1"" port=""38880"" name=""Main over IPv6"">
    <user name=""operator"" password=""secret"" />
  </server>
</site>";

        static TestSite()
        {
            var path = Path.Combine(Path.GetTempPath(), "galrarel5-test-site-" + Guid.NewGuid() + ".xml");
            File.WriteAllText(path, Xml);
            Environment.SetEnvironmentVariable(Site.SiteFileVariable, path);
        }

        /// <summary>
        /// A server configuration as the plug-in keeps it, joined to a new control center.
        /// </summary>
        public static ServerModel Server(string password = Password, string port = "38880")
        {
            return new ServerModel
            {
                HostOrIP = Host,
                Port = port,
                UserName = User,
                Password = password,
                ControlCenter = new GalrarelSdk().CreateInstance(new SdkInitParams(5, 0))
            };
        }

        public static CameraModel Camera(string deviceId, string ptzId, bool isPt, bool isZ, bool isSim, ServerModel server = null)
        {
            return new CameraModel(deviceId, 0, deviceId, string.Empty, server ?? Server(), 0, true, isPt, isZ, isSim, ptzId, -1, null, null);
        }
    }
}
