/*
 * Enumerations shared by the plugin: the video player's display modes, the screen regions that
 * drive pan, tilt and zoom from mouse hover, log levels, and signed playback speeds.
 */
namespace Galrarel5Plugin.Enums
{
    /// <summary>
    /// Video Player modes
    /// </summary>
    public enum DisplayMode
    {
        LiveVideo,
        ReplayRecordedVideo,
        RecordedVideoClip,
        Configuration,
        RecordedVideo
    }

    /// <summary>
    /// PTZ hover regions
    /// </summary>
    public enum PtzHoverRegion
    {
        TiltUp,
        TiltDown,
        PanRight,
        PanLeft,
        PanRightTiltUp,
        PanLeftTiltUp,
        PanRightTiltDown,
        PanLeftTiltDown,
        Zoom,
        /// <summary>
        /// VideoPictureBox returns None when a point lies in no region, and maps it to a null
        /// cursor.
        /// </summary>
        None
    }
    /// <summary>
    /// NLog Levels
    /// </summary>
    public enum LogTypes
    {
        Error,
        Info,
        Debug
    }

    /// <summary>
    /// Video Play Speeds
    /// </summary>
    public enum PlaySpeed
    {
        Reverse16X = -16,
        Reverse8X = -8,
        Reverse4X = -4,
        Reverse2X = -2,
        Reverse1X = -1,
        Stop = 0,
        Forward1X = 1,
        Forward2X = 2,
        Forward4X = 4,
        Forward8X = 8,
        Forward16X = 16
    }
}
