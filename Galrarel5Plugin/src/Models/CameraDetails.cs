namespace Galrarel5Plugin.Models
{
    /// <summary>
    /// One camera as the video server lists it. A struct, so an unused slot of the camera list
    /// reads as empty.
    /// </summary>
    public struct CameraDetails
    {
        public string DeviceID;
        public uint LogicalID;
        public string Name;
        public string Desc;
        public long GlobalNumber;
        public bool IsActive;
        public bool IsPTEnabled;
        public bool IsZEnabled;
        public bool IsSIMEnabled;
        public string PtzID;
    }
}
