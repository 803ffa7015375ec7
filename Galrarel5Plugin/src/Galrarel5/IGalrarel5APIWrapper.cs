/*
 * Declares the contract for a wrapper over the video API. It holds a stream window and image
 * panel, sizes a camera view from a width or height, and starts live or replay streams into a
 * window handle. It also creates clips, tests a server login, and returns a server's descendants
 * as XML.
 */
using Galrarel5Plugin.Enums;
using Galrarel5Plugin.Models;
using System;
using System.Xml.Linq;
using TorreVio;
using System.Drawing;

namespace Galrarel5
{
    public interface IGalrarel5APIWrapper
    {
        IStreamWindow StreamWindow {get;set;}
        ImagePanel ImagePanel {get;set;}
        Size resizeCamera(IEntityCamera avcam, int width);
        Size resizeCameraH(IEntityCamera avcam, int height);
        IStreamGroup ReplayVideo(IStreamGroup streamGroup, IntPtr videoPictureBoxHandle, CameraModel camera, DateTime beginTime, DateTime endTime);
        IStreamGroup PlayLiveVideo(IStreamGroup streamGroup, IntPtr videoPictureBoxHandle, CameraModel camera);
        void CreateVideoClip(CameraModel camera);
        ResultCode TestLogin(ServerModel server, bool isNew);
        XDocument DiscoverDescendents(Galrarel5Plugin.Models.ServerModel server);
    }
}
