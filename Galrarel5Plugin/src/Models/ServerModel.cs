/*
 * Holds a server's connection settings and maps them to and from a server XML element.
 * ToXmlElement writes the host url attribute, iphost, port, username and password, and Parse reads
 * them back and attaches the shared control center. TryParse and Validate wrap Parse so that bad
 * XML becomes a false result with a message instead of an exception. ControlCenter and NVR hold
 * live API objects that never reach the XML; Preset.Enumerate logs in when NVR is null and then
 * looks entities up through it. Servers are identified and compared by HostOrIP alone.
 */
using System;
using System.Xml.Linq;
using Galrarel5Plugin.Helpers;
using TorreVio;

namespace Galrarel5Plugin.Models
{
    [Serializable]
    public class ServerModel
    {
        /// <summary>
        /// Live connection objects. They are not serialized and not restored by Parse, which sets
        /// only ControlCenter, so a parsed server always starts without an NVR.
        /// </summary>
        private IGalrarelControlCenter _controlcenter;
        private INvr _nvr;

        #region CONSTANTS

        public const string XML_ROOT         = "server";
        public const string XML_HOST         = "host";
        public const string XML_IPHOST       = "iphost";
        public const string XML_PORT         = "port";
        public const string XML_USER         = "username";
        public const string XML_PASSWORD     = "password";

        public const string XML_URL = "url";

        const ushort DEFAULT_PORT = 38880;
        #endregion

        public ServerModel() : this(false)
        {
        }

        /// <summary>
        /// Port starts as DEFAULT_PORT in text form. Parse uses the parameterless constructor, so
        /// parsed servers have IsNew false.
        /// </summary>
        public ServerModel(bool isNew)
        {
            this.Port = DEFAULT_PORT.ToString();
            this.IsNew = isNew;
        }

        public IGalrarelControlCenter ControlCenter
        {
            get
            {
                return this._controlcenter;
            }
            set
            {
                this._controlcenter = value;
            }
        }

        public INvr NVR
        {
            get
            {
                return this._nvr;
            }
            set
            {
                this._nvr = value;
            }
        }


        public String HostOrIP { get; set; }
        public String Port { get; set; }
        public String IPfromHost { get; set; }
        public String UserName { get; set; }
        public String Password { get; set; }
        public String TestResult { get; set; }
        public bool IsChanged { get; set; }
        public bool IsNew { get; set; }

        public XDocument ToXmlDocument()
        {
            XDocument serverConfig = new XDocument(new XDeclaration("1.0", "utf-8", "yes"), ToXmlElement());
            return serverConfig;
        }

        public XElement ToXmlElement()
        {
            // HostOrIP must not be null, because an XAttribute with a null value throws. Null text
            // in the other fields just produces empty elements. StateMonitored is written as true,
            // and Parse never reads it.
            XElement serverXmlElement = new XElement(ServerModel.XML_ROOT,
                                                new XElement(ServerModel.XML_HOST,
                                                    new XAttribute(XML_URL, HostOrIP)),
                                                new XElement(ServerModel.XML_IPHOST, IPfromHost),
                                                new XElement(ServerModel.XML_PORT, Port),
                                                new XElement(ServerModel.XML_USER, UserName),
                                                new XElement(ServerModel.XML_PASSWORD, Password),
                                                new XElement("StateMonitored", true));
            return serverXmlElement;
        }

        /// <summary>
        /// Parse xml element and get a server configuration
        /// </summary>
        /// <param name="serverConfiguration"></param>
        public static ServerModel Parse(XElement serverConfiguration)
        {
            Guard.ArgumentIsNotNull(serverConfiguration, "serverConfiguration");

            XElement hostElement = serverConfiguration.Element(ServerModel.XML_HOST);
            XElement portElement = serverConfiguration.Element(ServerModel.XML_PORT);
            XElement userElement = serverConfiguration.Element(ServerModel.XML_USER);
            XElement iphostElement = serverConfiguration.Element(ServerModel.XML_IPHOST);
            XElement passwordElement = serverConfiguration.Element(ServerModel.XML_PASSWORD);

            // Every element read here must exist. A missing host, port, iphost, username or
            // password element, or a host without url, raises NullReferenceException, which
            // TryParse turns into false.
            XAttribute hostAttribute = hostElement.Attribute(XML_URL);

            // The port must fit a UInt16, so "70000" throws OverflowException and "abc" throws
            // FormatException. Parsing and then formatting normalizes the text; for example, "080"
            // is stored as "80".
            UInt16 port = UInt16.Parse(portElement.Value);

            var serverModel = new ServerModel();
            serverModel.HostOrIP = hostAttribute.Value;
            serverModel.Port = port.ToString();
            serverModel.IPfromHost = iphostElement.Value;
            serverModel.UserName = userElement.Value;
            serverModel.Password = passwordElement.Value;
            // Takes the shared control center from Galrarel5Video. NVR stays null until a login
            // sets it.
            serverModel.ControlCenter = Galrarel5Video.ControlCenter;
            return serverModel;
        }

        /// <summary>
        /// Test to see if the XML document with server configuration 
        /// contains correct configuration values
        /// </summary>
        /// <param name="serverConfiguration"></param>
        /// <param name="model"></param>
        /// <param name="errorMessage"></param>
        /// <returns></returns>
        public static bool TryParse(XElement serverConfiguration, out ServerModel model, out string errorMessage)
        {
            Guard.ArgumentIsNotNull(serverConfiguration, "serverConfiguration");

            errorMessage = String.Empty;
            model = null;

            // Any exception from Parse, not only format errors, yields false with one fixed
            // message, and model stays null.
            bool isCorrect = true;
            try
            {
                model = ServerModel.Parse(serverConfiguration);
            }
            catch (Exception ex)
            {
                isCorrect = false;
                errorMessage = "Unexpected situation was happened during parsing a server config.";
                Galrarel5Video.WriteToLog(ex);
            }

            return isCorrect;
        }


        /// <summary>
        /// Compare two server based upon host or IP
        /// </summary>
        /// <param name="server1"></param>
        /// <param name="server2"></param>
        /// <returns></returns>
        public static bool Equals(ServerModel server1, ServerModel server2)
        {
            // Both servers must be non-null. The test is an ordinal, case-sensitive compare of
            // HostOrIP, so port, user name and resolved IP play no part.
            Guard.ArgumentIsNotNull(server1, "server1");
            Guard.ArgumentIsNotNull(server2, "server2");

            //never trust DNS name
            return server1.HostOrIP == server2.HostOrIP;
        }

        /// <summary>
        /// Return an Id string
        /// </summary>
        /// <returns></returns>
        public string GetIdString()
        {
            // A null HostOrIP formats as an empty string, which CameraModel.GetIdString then
            // places before its separator.
            return String.Format("{0}", HostOrIP);
        }

        /// <summary>
        /// Test to see if the XML document with server configuration 
        /// contains correct configuration values
        /// </summary>
        /// <param name="serverConfiguration"></param>
        /// <returns></returns>
        public static bool Validate(XElement serverConfiguration, out string errorMessage)
        {
            Guard.ArgumentIsNotNull(serverConfiguration, "serverConfiguration");

            // The parsed model is discarded; callers get only the success flag and errorMessage.
            ServerModel model = null;
            return ServerModel.TryParse(serverConfiguration, out model, out errorMessage);
        }
    }
}
