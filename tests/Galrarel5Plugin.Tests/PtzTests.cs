/*
 * Drives CameraPtz and Preset against a TestSite camera whose AvPtz is the SitePtz stub, then
 * reads the state the stub records (CurrentPreset, PanTiltMove, PanTiltVelocity, ZoomMove) to see
 * what reached the unit. SitePtz answers NotSupported without the pan/tilt capability, for a
 * diagonal move without the simultaneous pan/tilt capability, and without zoom control. It answers
 * InvalidParameter for a preset index it does not hold. A failure is therefore checked twice: by
 * the false return and by the stub's state staying null.
 */
using System.Linq;
using Galrarel5Plugin.Enums;
using Galrarel5Plugin.Models;
using TorreVio;
using Xunit;

namespace Galrarel5Plugin.Tests
{
    public class PtzTests
    {
        /// <summary>
        /// The lobby camera with its first two flags set; most tests keep the default, which also
        /// allows diagonal moves.
        /// </summary>
        private static CameraModel Lobby(bool isSim = true)
        {
            return TestSite.Camera("cam-lobby", "ptz-lobby", true, true, isSim);
        }

        [Fact]
        public void GotoPresetMovesTheCameraToThePreset()
        {
            var camera = Lobby();

            // Preset 5 exists on the lobby unit, so the stub stores 5 as CurrentPreset.
            Assert.True(new CameraPtz(camera).GotoPreset(5));

            Assert.Equal(5u, ((SitePtz)camera.AvPtz).CurrentPreset);
        }

        [Fact]
        public void GotoPresetFailsForAnUnknownPresetOrACameraWithoutPanTiltAndZoom()
        {
            var camera = Lobby();
            // Preset 4 is not one of the lobby's presets (3 and 5), so the stub returns
            // InvalidParameter.
            Assert.False(new CameraPtz(camera).GotoPreset(4));

            var fixedCamera = TestSite.Camera("cam-lobby", "ptz-lobby", false, false, false);
            // Preset 3 exists on this unit, but the call must still fail because the camera is
            // built with every flag false.
            Assert.False(new CameraPtz(fixedCamera).GotoPreset(3));

            // SitePtz sets CurrentPreset only after both of its checks pass, so null shows that
            // neither call got through.
            Assert.Null(((SitePtz)camera.AvPtz).CurrentPreset);
            Assert.Null(((SitePtz)fixedCamera.AvPtz).CurrentPreset);
        }

        [Fact]
        public void EnumerateListsThePresetsOfTheCamerasPtz()
        {
            var presets = Preset.Enumerate(Lobby());

            // The text pairs each preset number with its name, while Index is the position in the
            // list: preset 3 is at 0 and preset 5 is at 1.
            Assert.Equal(new[] { "3. Gate", "5. Desk" }, presets.Select(p => p.ToString()));
            Assert.Equal(new[] { 0, 1 }, presets.Select(p => p.Index));
        }

        [Fact]
        public void EnumerateGivesNullWhenTheLoginFails()
        {
            // The sixth argument attaches a server whose password is wrong, so Enumerate must give
            // null rather than an empty list.
            var camera = TestSite.Camera("cam-lobby", "ptz-lobby", true, true, true, TestSite.Server("wrong"));

            Assert.Null(Preset.Enumerate(camera));
        }

        [Fact]
        public void PanTiltAndZoomMoveAndStopThePtz()
        {
            var camera = Lobby();
            var ptz = new CameraPtz(camera);
            var unit = (SitePtz)camera.AvPtz;

            // PanLeft must reach the unit as Left with a velocity of 0.5.
            Assert.True(ptz.StartMoving(PtzHoverRegion.PanLeft));
            Assert.Equal(PanTiltDirection.Left, unit.PanTiltMove);
            Assert.Equal(0.5f, unit.PanTiltVelocity);
            Assert.True(ptz.StopMoving());
            Assert.Null(unit.PanTiltMove);

            // The zoom argument maps 1 to zooming in (true), 2 to zooming out (false) and 0 to
            // stopping (null); 3 is rejected.
            Assert.True(ptz.Zoom(1));
            Assert.True(unit.ZoomMove);
            Assert.True(ptz.Zoom(2));
            Assert.False(unit.ZoomMove);
            Assert.True(ptz.Zoom(0));
            Assert.Null(unit.ZoomMove);
            Assert.False(ptz.Zoom(3));
        }

        [Fact]
        public void EachHoverRegionMovesInItsOwnDirection()
        {
            var camera = Lobby();
            var ptz = new CameraPtz(camera);
            var unit = (SitePtz)camera.AvPtz;
            var directions = new[]
            {
                (PtzHoverRegion.TiltUp, PanTiltDirection.Up),
                (PtzHoverRegion.TiltDown, PanTiltDirection.Down),
                (PtzHoverRegion.PanRight, PanTiltDirection.Right),
                (PtzHoverRegion.PanLeft, PanTiltDirection.Left),
                (PtzHoverRegion.PanRightTiltUp, PanTiltDirection.UpRight),
                (PtzHoverRegion.PanLeftTiltUp, PanTiltDirection.UpLeft),
                (PtzHoverRegion.PanRightTiltDown, PanTiltDirection.DownRight),
                (PtzHoverRegion.PanLeftTiltDown, PanTiltDirection.DownLeft),
            };

            // There is no stop between moves, because each StartMoving overwrites PanTiltMove in
            // the stub and each check reads that call's direction.
            foreach (var (region, direction) in directions)
            {
                Assert.True(ptz.StartMoving(region));
                Assert.Equal(direction, unit.PanTiltMove);
            }
        }

        [Fact]
        public void MovesTheCameraCannotMakeFail()
        {
            var camera = Lobby(isSim: false);
            var ptz = new CameraPtz(camera);
            // With isSim false, the stub refuses diagonal moves, and the Zoom region is not a
            // pan/tilt move at all.
            Assert.False(ptz.StartMoving(PtzHoverRegion.PanLeftTiltUp));
            Assert.False(ptz.StartMoving(PtzHoverRegion.Zoom));
            // PanTiltMove stays null, which shows that neither call set a move on the unit.
            Assert.Null(((SitePtz)camera.AvPtz).PanTiltMove);

            // The yard's PTZ can only zoom.
            var yard = TestSite.Camera("cam-yard", "ptz-yard", false, true, false);
            // The yard unit has zoom control but no pan/tilt, so a pan fails.
            Assert.False(new CameraPtz(yard).StartMoving(PtzHoverRegion.PanLeft));
        }
    }
}
