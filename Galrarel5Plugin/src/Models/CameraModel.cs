/*
 * Holds one camera's configuration and converts it to and from a camera XML element that contains
 * a nested server element. ToXmlElement and Parse use the same XML_* element names, so the two
 * round-trip, and Clone depends on that. The first read of Presets calls Preset.Enumerate. That
 * call logs the server in if its NVR is missing and fills AvCamera and AvPtz from it, so it can
 * block for a short time. A camera is identified by its server host together with its device id,
 * both in GetIdString and in Equals.
 */
using System;
using System.Diagnostics;
using System.Xml.Linq;
using Galrarel5Plugin.Enums;
using Galrarel5Plugin.Helpers;
using System.Collections.Generic;
using TorreVio;

namespace Galrarel5Plugin.Models
{
    public class CameraModel
    {
        /// <summary>
        /// Live API objects for the camera and its PTZ. They are null until passed to the
        /// constructor or filled by Preset.Enumerate through the server's NVR, and they are never
        /// written to XML.
        /// </summary>
        private IEntityCamera _avcamera;
        private IEntityPtz    _avptz;

        /// <summary>
        /// Cache behind Presets. If Preset.Enumerate returns null after a failed login or with no
        /// PTZ entity, the cache stays null and the next read tries again. A non-null list, even an
        /// empty one, is kept for the life of this model.
        /// </summary>
        private List<Preset> _Presets;
        public  List<Preset> Presets
        {
            get
            {
                if (_Presets == null)
                {
                    _Presets = Preset.Enumerate(this);
                }
                return _Presets;
            }
        }

        #region CONSTANTS

        public const string XML_ROOT = "camera";
        /// <summary>
        /// Must equal ServerModel.XML_ROOT, because ToXmlElement nests the element that ServerModel
        /// writes and Parse looks it up by this name.
        /// </summary>
        public const string XML_SERVER = "server";
        public const string XML_NAME = "name";
        public const string XML_CAMERA_CHANNEL = "camerachannel";
        public const string XML_DEVICE_ID = "deviceid";
        public const string XML_LOGICAL_ID = "logicalid";
        public const string XML_PTZ_ID = "ptzid";
        public const string XML_GLOBAL_ID = "globalNumber";
        public const string XML_PRE_RECORD_TIME = "prerecordtime";
        public const string XML_POST_RECORD_TIME = "postrecordtime";
        public const string XML_ISPT = "isPt";
        public const string XML_ISZ = "isZ";
        public const string XML_ISSIM = "isSim";
        public const string XML_STATEMONITORED = "StateMonitored";
        public const string XML_RECORD_EVENTID = "RecordEventId";

        #endregion

        /// <summary>
        /// Parse builds on this constructor through an object initializer. Fields that Parse does
        /// not set, such as IsActive and Mode, keep the values given here, and the placeholder
        /// server is replaced by the parsed one.
        /// </summary>
        public CameraModel()
            : this("Not Yet", 0, "Not Yet", "Not Yet", new ServerModel(), 0, false, false, false, false, "Not Yet", -1, null, null)
        {
        }

        public CameraModel(string deviceId, uint logicalId, string name, string desc, ServerModel server, long globalNumber, bool isActive, bool isPtEnabled, bool isZEnabled, bool isSimEnabled, string ptzId, long recEventId, IEntityCamera avcamera, IEntityPtz avptz)
        {
            DeviceId = deviceId;
            LogicalId = logicalId;
            GlobalNumber = globalNumber;
            Name = name;
            IsActive = isActive;
            Server = server;
            IsPTEnabled = isPtEnabled;
            IsZEnabled = isZEnabled;
            IsSIMEnabled = isSimEnabled;
            PtzId = ptzId;
            // Both record times start from just their element name. Parse replaces them with
            // values read from the camera element.
            PreRecordTime = new RecordTime(CameraModel.XML_PRE_RECORD_TIME);
            PostRecordTime = new RecordTime(CameraModel.XML_POST_RECORD_TIME);
            RecordEventId = recEventId;

            _avcamera = avcamera;
            _avptz = avptz;
        }

        public DisplayMode Mode { get; set; }
        public bool IsInTrialMode { get; set; }

        public string DeviceId { get; set; }
        public uint LogicalId { get; set; }
        public string PtzId { get; set; }
        public string Name { get; set; }
        public string Desc { get; set; }
        public long GlobalNumber { get; set; }
        public bool IsActive { get; set; }
        public bool IsPTEnabled { get; set; }
        public bool IsZEnabled { get; set; }
        public bool IsSIMEnabled { get; set; }

        public bool IsChanged { get; set; }

        public ServerModel Server { get; set; }

        public DateTime ReplayBeginTime { get; set; }
        public DateTime ReplayEndTime { get; set; }
        public RecordTime PreRecordTime { get; set; }
        public RecordTime PostRecordTime { get; set; }
        public long RecordEventId { get; set; }

        public IEntityCamera AvCamera
        {
            get
            {
                return this._avcamera;
            }
            set
            {
                this._avcamera = value;
            }
        }

        public IEntityPtz AvPtz
        {
            get
            {
                return this._avptz;
            }
            set
            {
                this._avptz = value;
            }
        }

        public string GetIdString()
        {
            return String.Format("{0}|{1}", Server.GetIdString(), DeviceId);
        }

        /// <summary>
        /// Convert the parameters to an XML Camera Element
        /// </summary>
        /// <returns></returns>
        public XElement ToXmlElement()
        {
            // Element names must match the ones Parse reads. Server.HostOrIP must be set, since a
            // null host makes the url attribute throw. StateMonitored is always written as true
            // and never read back. Mode, IsActive, Desc, IsChanged, IsInTrialMode and the replay
            // times are not written at all. Booleans are written as "true"/"false", which
            // Convert.ToBoolean accepts.
            XElement cameraConfig = new XElement(XML_ROOT,
                                                    Server.ToXmlElement(),
                                                    new XElement(XML_NAME, Name),
                                                    new XElement(XML_DEVICE_ID, DeviceId),
                                                    new XElement(XML_LOGICAL_ID, LogicalId),
                                                    new XElement(XML_PTZ_ID, PtzId),
                                                    new XElement(XML_GLOBAL_ID, GlobalNumber),
                                                    new XElement(XML_PRE_RECORD_TIME, PreRecordTime),
                                                    new XElement(XML_POST_RECORD_TIME, PostRecordTime),
                                                    new XElement(XML_ISPT, IsPTEnabled),
                                                    new XElement(XML_ISZ, IsZEnabled),
                                                    new XElement(XML_ISSIM, IsSIMEnabled),
                                                    new XElement(XML_RECORD_EVENTID, RecordEventId),
                                                    new XElement(XML_STATEMONITORED,true));
            return cameraConfig;
        }

        /// <summary>
        /// Get the XML document with camera configuration
        /// </summary>
        /// <returns></returns>
        public XDocument ToXmlDocument()
        {
            // Wraps the element in a document with an XML 1.0, UTF-8, standalone declaration,
            // which Parse(XDocument) reads back through Root.
            XDocument cameraConfig = new XDocument(new XDeclaration("1.0", "utf-8", "yes"), ToXmlElement());
            return cameraConfig;
        }

        /// <summary>
        /// Parse xml document and get a camera configuration
        /// </summary>
        /// <param name="cameraXml"></param>
        /// <returns></returns>
        public static CameraModel Parse(XElement cameraXml)
        {
            Guard.ArgumentIsNotNull(cameraXml, "cameraXml");

            // A missing element falls back to an empty string, 0, false or -1. A present element
            // with bad text throws instead: Convert.ToUInt32 raises FormatException on "abc" and
            // OverflowException on "-1". ServerModel.Parse needs the server element and its child
            // elements.
            CameraModel camera = new CameraModel
            {
                Name = (cameraXml.Element(XML_NAME) != null) ? cameraXml.Element(XML_NAME).Value : String.Empty,
                DeviceId = (cameraXml.Element(XML_DEVICE_ID) != null) ? cameraXml.Element(XML_DEVICE_ID).Value : String.Empty,
                LogicalId = (cameraXml.Element(XML_LOGICAL_ID) != null) ? Convert.ToUInt32(cameraXml.Element(XML_LOGICAL_ID).Value) : 0,
                PtzId = (cameraXml.Element(XML_PTZ_ID) != null) ? cameraXml.Element(XML_PTZ_ID).Value : String.Empty,
                GlobalNumber = (cameraXml.Element(XML_GLOBAL_ID) != null) ? Convert.ToInt64(cameraXml.Element(XML_GLOBAL_ID).Value) : 0,
                PreRecordTime = new RecordTime(cameraXml, XML_PRE_RECORD_TIME),
                PostRecordTime = new RecordTime(cameraXml, XML_POST_RECORD_TIME),
                IsPTEnabled = (cameraXml.Element(XML_ISPT) != null) ? Convert.ToBoolean(cameraXml.Element(XML_ISPT).Value) : false,
                IsZEnabled = (cameraXml.Element(XML_ISZ) != null) ? Convert.ToBoolean(cameraXml.Element(XML_ISZ).Value) : false,
                IsSIMEnabled = (cameraXml.Element(XML_ISSIM) != null) ? Convert.ToBoolean(cameraXml.Element(XML_ISSIM).Value) : false,
                RecordEventId = (cameraXml.Element(XML_RECORD_EVENTID) != null) ? Convert.ToInt64(cameraXml.Element(XML_RECORD_EVENTID).Value) : -1,
                Server = ServerModel.Parse(cameraXml.Element(XML_SERVER))
            };
            return camera;
        }

        /// <summary>
        /// Parse xml document and get a camera configuration
        /// </summary>
        /// <param name="cameraConfiguration"></param>
        /// <returns></returns>
        public static CameraModel Parse(XDocument cameraConfiguration)
        {
            // A null document gives null instead of throwing. A document with no root passes null
            // on to the element overload.
            CameraModel camera = null;
            if (cameraConfiguration != null)
            {
                camera = Parse(cameraConfiguration.Root);
            }
            return camera;
        }

        public static bool TryParse(XDocument xmlDeviceSpec, out CameraModel cameraModel)
        {
            // Returns false only when Parse throws. A null document returns true with cameraModel
            // left null, so callers check the model as well as the result.
            cameraModel = null;
            bool parsed = true;
            try
            {
                cameraModel = Parse(xmlDeviceSpec);
            }
            catch(Exception ex)
            {
                Trace.Write("An Exception was catch in CameraModel.TryParse: " + ex.Message);
                Galrarel5Video.WriteToLog(ex);
                parsed = false;
            }

            return parsed;
        }

        public static bool Validate(XElement cameraConfiguration, out string errorMessage)
        {
            // errorMessage is always empty, and exceptions from Parse are not caught here, so bad
            // XML propagates instead of returning false.
            errorMessage = String.Empty;
            CameraModel model = Parse(cameraConfiguration);
            return (model != null);
        }

        public static bool Equals(XDocument xmlDeviceConfig1, XDocument xmlDeviceConfig2)
        {
            // Gives false when either document is null. Otherwise both are parsed and compared by
            // device id and host only, so names, ids, flags and record times play no part.
            bool isEqual = false;

            if (xmlDeviceConfig1 != null && xmlDeviceConfig2 != null)
            {
                CameraModel camera1 = CameraModel.Parse(xmlDeviceConfig1);
                CameraModel camera2 = CameraModel.Parse(xmlDeviceConfig2);

                isEqual = CameraModel.Equals(camera1, camera2);
            }
            return isEqual;
        }

        public static bool Equals(CameraModel camera1, CameraModel camera2)
        {
            // HostOrIP is compared with ordinal string equality, so "CAM-HOST" and "cam-host" on
            // the same device id count as different cameras.
            return (camera1.DeviceId == camera2.DeviceId && ServerModel.Equals(camera1.Server, camera2.Server));
        }

        /// <summary>
        /// Clone the camera model to another model object
        /// </summary>
        /// <returns></returns>
        public CameraModel Clone()
        {
            // Copies through XML, so only serialized fields survive. AvCamera, AvPtz, Mode,
            // IsActive, Desc, the replay times and cached presets are not carried over, and the
            // new Server gets the shared control center but no NVR. IsInTrialMode is copied by
            // hand because it is not in the XML.
            XElement cameraAsXml = ToXmlElement();
            CameraModel newCamera = CameraModel.Parse(cameraAsXml);
            newCamera.IsInTrialMode = IsInTrialMode;
            return newCamera;
        }
    }
}
