namespace Galrarel5Plugin.Enums
{
    /// <summary>
    /// Actions of the plugin, by the number the host and the action XML use for them.
    /// </summary>
    public enum VideoAction : short
    {
        Unknown = 0,
        DisplayLiveVideo = 1,
        DisplayVideoClip = 2,
        CreateVideoClip = 3,
        GotoPreset = 4,
        DisplayLiveVideoAndCreateVideoClip = 5
    }

    /// <summary>
    /// Outcome of a call to the video server.
    /// </summary>
    public enum ResultCode
    {
        ResultCode_Success,
        ResultCode_Failure
    }

    /// <summary>
    /// Whether the zoom modifier (Ctrl or Alt) is held over the video.
    /// </summary>
    public enum ZoomMode
    {
        Disabled,
        Enabled
    }
}
