/*
 * Connects a ServerModel to its NVR through the SDK's control center, finds cameras and their PTZ
 * entities, and shows live or recorded video by docking an ImagePanel into a window given by
 * handle. The other methods fall back to TestLogin whenever server.NVR is null; it resolves the
 * host, registers and polls for the NVR, and logs in. PlayLiveVideo, ReplayVideo and
 * CreateVideoClip then fill the camera model's AvCamera and, in some paths, AvPtz, which CameraPtz
 * relies on. DiscoverDescendents turns the NVR's device list into an addnodes XML tree whose
 * camera nodes carry serialized CameraModel configuration.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Xml.Linq;
using System.Windows.Forms;
using System.Threading;
using System.Drawing;

using TorreVio;

using Galrarel5;
using Galrarel5Plugin.Enums;
using Galrarel5Plugin.Models;


namespace Galrarel5Plugin
{
    /// <summary>
    /// Wrapper around Galrarel SDK with more friendly return values,
    /// log/error handling, etc.
    /// </summary>
    public class Galrarel5ApiWrapper : IGalrarel5APIWrapper
    {
        #region ------------------- Properties --------------------

        /// <summary>
        /// Overwritten by each PlayLiveVideo or ReplayVideo call, so one wrapper tracks only the
        /// window and panel of its latest stream.
        /// </summary>
        public IStreamWindow StreamWindow { get; set; }
        public ImagePanel ImagePanel { get; set; }

        #endregion ------------------- Properties --------------------

        #region ------------------- Construct --------------------

        public Galrarel5ApiWrapper()
        {
        }

        #endregion ------------------- Construct --------------------


        #region ------------------ Public Methods ---------------------

        /// <summary>
        /// WinForms controls must be changed on their owning thread. When called from another
        /// thread, the method re-invokes itself there through controlDelegate and returns only
        /// after the UI thread has docked the panel.
        /// </summary>
        void setControl(ImagePanel imagePanel, IStreamWindow streamWindow, IntPtr videoPictureBoxHandle)
        {
            Control control = Control.FromHandle(videoPictureBoxHandle);
            if (control.InvokeRequired)
            {
                control.Invoke(new controlDelegate(setControl), new object[] { imagePanel, streamWindow, videoPictureBoxHandle });
            }
            else
            {
                // The panel is added as a child and docked to fill the host control, so the video
                // follows the host's size.
                control.Controls.Add(imagePanel);
                imagePanel.DefaultMouseBehavior = false; // Remove built in Pan, Zoom, and Ptz
                imagePanel.StreamWindow = streamWindow;
                imagePanel.Visible = true;
                imagePanel.Dock = DockStyle.Fill;
            }
        }


        /// <summary>
        /// This function is used when the width takes precedence over the height.
        /// </summary>
        /// <param name="avcam"></param>
        /// <param name="width"></param>
        /// <returns></returns>
        public Size resizeCamera(IEntityCamera avcam, int width)
        {
            // A null camera yields Size.Empty, a 0 by 0 size, which callers must handle.
            if (avcam == null)
                return Size.Empty;

            int camwidth, camheight;
            double camratio;
            Size returnsize;

            Size camsize = avcam.DefaultImageSize;
            camwidth = camsize.Width;
            camheight = avcam.DefaultImageSize.Height;
            // Height follows the camera's default aspect. For example, a 640x480 camera and width
            // 800 give ratio 0.75 and a size of 800x600; a camera reporting a zero dimension falls
            // back to 0.75.
            camratio = 0.75;
            if (camwidth != 0 && camheight != 0)
                camratio = (double)camheight / (double)camwidth;

            returnsize = new Size(width, (int)(width * camratio));
            return returnsize;

        }

        /// <summary>
        /// This function is used when the height takes precedence over the width.
        /// </summary>
        /// <param name="avcam"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        public Size resizeCameraH(IEntityCamera avcam, int height)
        {
            if (avcam == null)
                return Size.Empty;

            int camwidth, camheight;
            double camratio;
            Size returnsize;

            Size camsize = avcam.DefaultImageSize;
            camwidth = camsize.Width;
            camheight = avcam.DefaultImageSize.Height;
            // Width follows the aspect and is truncated to an integer. For example, a 1920x1080
            // camera and height 480 give 853.33, so 853x480; 4:3 is the fallback when either
            // dimension is zero.
            camratio = 4.0 / 3.0;
            if (camwidth != 0 && camheight != 0)
                camratio = (double)camwidth / (double)camheight;

            returnsize = new Size((int)(height * camratio), height);
            return returnsize;

        }


        /// <summary>
        /// Plays back recorded video of the camera.
        /// </summary>
        /// <param name="streamGroup">Stream group, replaced by a newly created one</param>
        /// <param name="videoPictureBoxHandle">Control to assign the video stream to</param>
        /// <param name="camera">Camera to play back</param>
        /// <param name="beginTime">Time to begin video playback</param>
        /// <param name="endTime">Time to end video playback</param>
        /// <returns></returns>
        public IStreamGroup ReplayVideo(IStreamGroup streamGroup, IntPtr videoPictureBoxHandle, CameraModel camera, DateTime beginTime, DateTime endTime)
        {
            try
            {
                Galrarel5Video.Log.Info("Start Galrarel5ApiWrapper.ReplayVideo(...). beginTime = " + beginTime.ToString());
                ResultCode result = ResultCode.ResultCode_Success;
                // Logs in only when the server has no NVR object yet; a failed login returns null
                // before any stream is created.
                if (camera.Server.NVR == null)
                    result = TestLogin(camera.Server, false);

                if (result != ResultCode.ResultCode_Success)
                {
                    Galrarel5Video.Log.Info("End Galrarel5ApiWrapper.ReplayVideo(...). beginTime = " + beginTime.ToString());
                    return null;
                }
                // Cleared first so that, if no window is created below, the property is null
                // rather than a previous stream's window.
                StreamWindow = null;
                // Polls every 500 ms for up to about 10 seconds for the camera entity. Only
                // AvCamera is looked up here; AvPtz is left as it was.
                DateTime timeout = DateTime.Now + TimeSpan.FromSeconds(10);
                while(DateTime.Now < timeout && camera.AvCamera == null)
                {
                    camera.AvCamera = camera.Server.NVR.GetEntityById(camera.DeviceId) as IEntityCamera;
                    if (camera.AvCamera != null)
                    {
                        break;
                    }
                    else
                    {
                        System.Threading.Thread.Sleep(500);
                    }
                }
                // The streamGroup argument is replaced by a new recorded-mode group. On an
                // exception the method returns whatever this variable then holds, which may be the
                // new group or the caller's original one.
                streamGroup = camera.Server.ControlCenter.CreateStreamGroup(PlaybackMode.Recorded);
                if (streamGroup != null)
                {
                    // Limits playback to the span from beginTime to endTime and starts at
                    // beginTime.
                    streamGroup.SetCurrentPositionWithBounds(beginTime, endTime, beginTime);
                    IStreamWindow sw = null;
                    camera.Server.ControlCenter.CreateStreamWindow(camera.AvCamera, streamGroup, out sw);
                    StreamWindow = sw;
                    if (StreamWindow != null)
                    {
                        // Recorded playback shows the image time overlay; the live path does not
                        // set one.
                        StreamWindow.Overlays = Overlay.ImageTime;
                        StreamWindow.Enable = true;
                    }

                    ImagePanel = new ImagePanel();
                    // Must follow window creation, because the panel is bound to StreamWindow,
                    // which is null if creation failed.
                    setControl(ImagePanel, StreamWindow, videoPictureBoxHandle);

                    // Playback starts only after the panel is docked.
                    streamGroup.Play();
                }
                Galrarel5Video.Log.Info("End Galrarel5ApiWrapper.ReplayVideo(...). beginTime = " + beginTime.ToString());
            }
            catch (Exception e)
            {
                Galrarel5Video.WriteToLog(e);
            }
            return streamGroup;
        }

        /// <summary>
        /// Same flow as ReplayVideo on a live-mode group, without bounds or a time overlay. Each
        /// polling pass also fetches the PTZ entity, so CameraPtz can drive a camera first opened
        /// here.
        /// </summary>
        public IStreamGroup PlayLiveVideo(IStreamGroup streamGroup, IntPtr videoPictureBoxHandle, CameraModel camera)
        {
            try
            {
                Galrarel5Video.Log.Info("Start Galrarel5ApiWrapper.PlayLiveVideo(...). videoPictureBoxHandle = " + videoPictureBoxHandle.ToString());
                ResultCode result = ResultCode.ResultCode_Success;

                if (camera.Server.NVR == null)
                    result = TestLogin(camera.Server, false);

                if (result != ResultCode.ResultCode_Success)
                {
                    Galrarel5Video.Log.Info("Finish Galrarel5ApiWrapper.PlayLiveVideo(...). Error connecting to Galrarel Server.");
                    return null;
                }             

                StreamWindow = null;
                DateTime timeout = DateTime.Now + TimeSpan.FromSeconds(10);
                while(DateTime.Now < timeout && camera.AvCamera == null)
                {
                    camera.AvCamera = camera.Server.NVR.GetEntityById(camera.DeviceId) as IEntityCamera;
                    camera.AvPtz = camera.Server.NVR.GetEntityById(camera.PtzId) as IEntityPtz;
                    if (camera.AvCamera != null)
                    {
                        break;
                    }
                    else
                    {
                        System.Threading.Thread.Sleep(500);
                    }
                }
                streamGroup = camera.Server.ControlCenter.CreateStreamGroup(PlaybackMode.Live);
                if (streamGroup != null)
                {
                    IStreamWindow sw = null;
                    camera.Server.ControlCenter.CreateStreamWindow(camera.AvCamera, streamGroup, out sw);
                    StreamWindow = sw;
                    if (StreamWindow != null)
                    {
                        StreamWindow.Enable = true;
                    }
                    ImagePanel = new ImagePanel();
                    setControl(ImagePanel, StreamWindow, videoPictureBoxHandle);
                    streamGroup.Play();
                }
                Galrarel5Video.Log.Info("Finish Galrarel5ApiWrapper.PlayLiveVideo(...).");
            }
            catch (Exception e)
            {
                Galrarel5Video.WriteToLog(e);

            }
            return streamGroup;

        }


        /// <summary>
        /// Records a video clip manually for the camera's post record time.
        /// </summary>
        public void CreateVideoClip(CameraModel camera)
        {
            // Blocks the calling thread for PostRecordTime seconds between switching manual
            // recording on and off, so a UI thread calling it freezes for that long.
            Galrarel5Video.Log.Info("Start Galrarel5ApiWrapper.CreateVideoClip(...).");
            ResultCode result = ResultCode.ResultCode_Success;
            if (camera.Server.NVR == null)
                result = TestLogin(camera.Server, false);
            // A first login that found the NVR but failed to authenticate leaves NVR set, so the
            // check below retries the login once. If no NVR was found, nothing is recorded.
            if (camera.Server.NVR != null)
            {
                if (camera.Server.NVR.Authenticated == false)
                    result = TestLogin(camera.Server, false);

                if (result == ResultCode.ResultCode_Success)
                {
                    // Entities are looked up once without waiting. A camera not yet known to the
                    // NVR is not recorded, but the method still sleeps.
                    camera.AvCamera = camera.Server.NVR.GetEntityById(camera.DeviceId) as IEntityCamera;
                    camera.AvPtz = camera.Server.NVR.GetEntityById(camera.PtzId) as IEntityPtz;
                    if (camera.AvCamera != null)
                        camera.AvCamera.SetManualRecord(true);
                    // The value is in seconds; for example, 20 gives a 20,000 ms wait.
                    System.Threading.Thread.Sleep(camera.PostRecordTime.Value * 1000);
                    if (camera.AvCamera != null)
                        camera.AvCamera.SetManualRecord(false);
                }
            }
            Galrarel5Video.Log.Info("Finish Galrarel5ApiWrapper.CreateVideoClip(...).");
        }

        /// <summary>
        /// Always discards the server's current NVR and registers the endpoint again, so every call
        /// polls afresh. isNew forces a fresh DNS lookup and, after a new login, a logout followed
        /// by a second login.
        /// </summary>
        public ResultCode TestLogin(ServerModel server, bool isNew)
        {
            ResultCode result = ResultCode.ResultCode_Success;
            IPAddress hostIP = null;
            IPEndPoint endpoint = null;
            server.NVR = null;
            if (server.ControlCenter == null || server.HostOrIP == null)
                return ResultCode.ResultCode_Failure;
            // resolveHost may return null, in which case the endpoint uses IPAddress.Any with the
            // configured port.
            hostIP = resolveHost(server, isNew);
            if (hostIP == null)
                endpoint = new IPEndPoint(IPAddress.Any, Convert.ToInt32(server.Port));
            else
                endpoint = new IPEndPoint(hostIP, Convert.ToInt32(server.Port));
            // Always true here because NVR was cleared above, so AddNvr runs on every call.
            if (server.NVR == null)
                server.ControlCenter.AddNvr(endpoint);

            // Polls GetNvr by address every 500 ms for about 10 seconds.
            DateTime timeout = DateTime.Now + TimeSpan.FromSeconds(10);
            while (DateTime.Now < timeout && server.NVR == null)
            {
                server.NVR = server.ControlCenter.GetNvr(endpoint.Address);
                if (server.NVR == null)
                {
                    System.Threading.Thread.Sleep(500);
                }
            }

            // An NVR that is already authenticated returns success right away, which skips the
            // isNew logout and second login below.
            if (server.NVR != null && server.NVR.Authenticated == true) // Currently logged in
                return ResultCode.ResultCode_Success;

            if (server.NVR == null)
            {
                return ResultCode.ResultCode_Failure;
            }
            else if (server.NVR.Authenticated == false)
            {
                if (server.NVR.Login(server.UserName, server.Password) != LoginResult.Successful)
                {
                    return ResultCode.ResultCode_Failure;
                }
            }

            if (server.NVR.Authenticated)
            {
                if (isNew)
                {
                    // Close connection then reopen to get the cameras
                    server.NVR.Logout();
                    if (server.NVR.Login(server.UserName, server.Password) != LoginResult.Successful)
                    {
                        return ResultCode.ResultCode_Failure;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// A literal IP in HostOrIP is returned as is, without touching the cache. Otherwise a
        /// cached IPfromHost is reused unless isNew is set. Failing both, DNS is queried and the
        /// first address is cached, so a host name resolves once and later non-new logins reuse the
        /// cached text.
        /// </summary>
        private IPAddress resolveHost(ServerModel server, bool isNew)
        {
            IPAddress hostIP = null;
            if (IPAddress.TryParse(server.HostOrIP, out hostIP))
            {
                return hostIP;
            }
            else if (!string.IsNullOrEmpty(server.IPfromHost) && isNew == false)
            {
                // Cached text that does not parse leaves hostIP null, and TestLogin then falls
                // back to IPAddress.Any.
                IPAddress.TryParse(server.IPfromHost, out hostIP);
            }
            else
            {
                try
                {
                    IPAddress[] hostAddresses = Dns.GetHostAddresses(server.HostOrIP);
                    if (hostAddresses.Length > 0)
                    {
                        // Only the first returned address is used, whether it is IPv4 or IPv6.
                        hostIP = hostAddresses[0];
                        server.IPfromHost = hostIP.ToString();
                    }
                }
                catch (SocketException)
                {
                    // Nothing is kept for a name that did not resolve, so the next login tries
                    // again.
                    hostIP = null;
                    server.IPfromHost = null;
                }
            }
            return hostIP;
        }

        /// <summary>
        /// Builds one collection node named "Camera(s)" under the video server namespace. When the
        /// camera list is read, a children element holds one node per camera, and 1153 ties each
        /// child to that collection as its parent namespace id.
        /// </summary>
        public XDocument DiscoverDescendents(ServerModel server)
        {
            var cameras = new XElement("node",
                new XElement("name", "Camera(s)"),
                new XElement("description", ""),
                new XElement("namespaceid", 1153),
                new XElement("parentnamespaceid", Galrarel5Video.Galrarel5VideoServerNamespaceId),
                new XElement("iscollection", Boolean.TrueString)
                );

            if (server.NVR == null)
            {
                // The login result is ignored. If the login leaves NVR null, GetCameraList fails
                // and the document holds only the collection node without children.
                TestLogin(server, false);
            }
            Array cameraList;
            var result  = GetCameraList(server, out cameraList);
            // GetCameraList allocates at least 100 slots, so the length test passes on every
            // success.
            if (result == ResultCode.ResultCode_Success && cameraList.Length > 0)
            {
                var childCameras = new XElement("children");
                for (var i = 0 ; i < cameraList.Length; i++)
                {
                    CameraDetails cam = (CameraDetails)cameraList.GetValue(i);
                    // Skips empty padding slots, invalid devices and devices without a camera
                    // entity.
                    if (string.IsNullOrWhiteSpace(cam.DeviceID))
                        continue;
                    // Each child's configuration is the serialized CameraModel, carrying the
                    // server, the IDs and the PTZ capability flags read from the NVR.
                    var cameraModel = new CameraModel(cam.DeviceID, cam.LogicalID, cam.Name, cam.Desc, server, cam.GlobalNumber,
                                                      cam.IsActive, cam.IsPTEnabled, cam.IsZEnabled, cam.IsSIMEnabled, cam.PtzID, -1, null, null);

                    childCameras.Add(new XElement("node",
                            new XElement("name", cam.Name),
                            new XElement("description", cam.Desc),
                            new XElement("namespaceid", Galrarel5Video.Galrarel5VideoCameraNamespaceId),
                            new XElement("parentnamespaceid", 1153),
                            new XElement("iscollection", Boolean.FalseString),
                            new XElement("configuration", cameraModel.ToXmlElement())));
                }
                cameras.Add(childCameras);
            }

            var addNodes = new XElement("addnodes", cameras);

            var returnXml = new XDocument(new XDeclaration("1.0", "utf-8", "yes"), addNodes);
            return returnXml;
        }

        /// <summary>
        /// Waits up to 3 seconds for the NVR to be ready. The array has one slot per device and at
        /// least 100 slots, so unused slots stay empty, and invalid devices also leave their slot
        /// empty.
        /// </summary>
        private static ResultCode GetCameraList(ServerModel server, out Array cameraList)
        {
            DateTime nvrWaitTimeout = DateTime.Now + TimeSpan.FromSeconds(3);
            cameraList = null;
            if (server.NVR == null)
            {
                return ResultCode.ResultCode_Failure;
            }
            // Polls Ready every 250 ms until the deadline.
            while (!server.NVR.Ready && DateTime.Now < nvrWaitTimeout)
            {
                System.Threading.Thread.Sleep(250);
            }
            // Fails only if the NVR is still not ready once the deadline has passed.
            if (!server.NVR.Ready && DateTime.Now > nvrWaitTimeout)
            {
                return ResultCode.ResultCode_Failure;
            }

            // Slot i always belongs to Devices[i], so gaps left by invalid devices keep later
            // cameras at their device index.
            var camerasList = new CameraDetails[Math.Max(100, server.NVR.Devices.Count)];
            var deviceList = server.NVR.Devices;
            var numCameras = server.NVR.Devices.Count;
            for (var i = 0; i < numCameras; i++)
            {
                CameraDetails cam = new CameraDetails();
                if (deviceList[i].Valid)
                {
                    cam.Name = deviceList[i].Name;
                    cam.Desc = deviceList[i].Description;

                    // When a device has several camera or PTZ entities, each one of a type
                    // overwrites the IDs of the one before, so the last wins.
                    foreach (IEntity device in deviceList[i].Entities)
                    {
                        if (device.Type == EntityType._Camera) // Grab IDs for the camera itself
                        {
                            cam.DeviceID = device.DeviceId;
                            cam.LogicalID = device.LogicalId;
                            cam.IsActive = device.Enabled;
                        }
                        if (device.Type == EntityType._Ptz)
                        {
                            cam.PtzID = device.DeviceId;
                            var ptz = server.NVR.GetEntityById(cam.PtzID) as IEntityPtz;
                            if (ptz != null)
                            {
                                PtzCapapabilities caps = ptz.Capabilities;
                                // Each flag comes from its own capability bit. For example,
                                // pan-tilt and zoom without simultaneous pan-tilt give true, true,
                                // false, which later blocks diagonal moves in CameraPtz.
                                cam.IsPTEnabled = (caps & PtzCapapabilities.HasPanTilt) != 0;
                                cam.IsZEnabled = (caps & PtzCapapabilities.HasZoomControl) != 0;
                                cam.IsSIMEnabled = (caps & PtzCapapabilities.HasSimPanTilt) != 0;
                            }
                        }
                    }
                    camerasList.SetValue(cam, i);
                }
            }
            cameraList = camerasList;

            return ResultCode.ResultCode_Success;
        }

        #endregion ------------------ Public Methods ---------------------

        #region Delegates

        /// <summary>
        /// Matches setControl's signature, so Control.Invoke can re-enter it on the UI thread.
        /// </summary>
        private delegate void controlDelegate(ImagePanel imagePanel, IStreamWindow streamWindow, IntPtr videoPictureBoxHandle);

        #endregion
    }
}
