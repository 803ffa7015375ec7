/*
 * Checks that the wrapper scales a camera to a given width or height while keeping its aspect
 * ratio. A camera with no image size is treated as 4:3, and a null camera gives an empty size.
 */
using System.Drawing;
using TorreVio;
using Xunit;

namespace Galrarel5Plugin.Tests
{
    public class ResizeTests
    {
        /// <summary>
        /// Calling TestSite.Server first runs TestSite's static constructor, which writes the site
        /// file before the wrapper logs in.
        /// </summary>
        private static IEntityCamera SiteCamera(Galrarel5ApiWrapper wrapper, string deviceId)
        {
            var server = TestSite.Server();
            wrapper.TestLogin(server, false);
            return (IEntityCamera)server.NVR.GetEntityById(deviceId);
        }

        [Fact]
        public void ResizeKeepsTheCamerasAspectRatio()
        {
            var wrapper = new Galrarel5ApiWrapper();
            var lobby = SiteCamera(wrapper, "cam-lobby");  // 640 x 480

            // Width 450 gives height 450 × 480 / 640 = 337.5, kept as 337.
            Assert.Equal(new Size(450, 337), wrapper.resizeCamera(lobby, 450));
            // Height 300 gives width 300 × 640 / 480 = 400.
            Assert.Equal(new Size(400, 300), wrapper.resizeCameraH(lobby, 300));
        }

        [Fact]
        public void ACameraWithoutASizeIsFourByThreeAndNoCameraHasNoSize()
        {
            var wrapper = new Galrarel5ApiWrapper();
            var yard = SiteCamera(wrapper, "cam-yard");  // no image size

            Assert.Equal(new Size(400, 300), wrapper.resizeCamera(yard, 400));
            Assert.Equal(new Size(400, 300), wrapper.resizeCameraH(yard, 300));
            Assert.Equal(Size.Empty, wrapper.resizeCamera(null, 400));
            Assert.Equal(Size.Empty, wrapper.resizeCameraH(null, 300));
        }
    }
}
