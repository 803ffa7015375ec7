using System;
using System.Collections.Generic;
using System.Threading;
using TorreVio;
using Galrarel5Plugin.Enums;

namespace Galrarel5Plugin.Models
{
    /// <summary>
    /// Presets have Ids and Names
    /// </summary>
    public class Preset
    {

        /// <summary>
        /// Create a preset for the given camera
        /// </summary>
        /// <param name="id">Preset Id</param>
        /// <param name="label">Preset label</param>
        /// <param name="camera">Camera that owns the preset</param>
        public Preset(Int32 id, String label, CameraModel camera)
        {
            this.Id = id;
            this.Label = label;
            this.Camera = camera;
        }

        /// <summary>
        /// Preset Id
        /// </summary>
        public Int32 Id { get; private set; }

        /// <summary>
        /// Preset label
        /// </summary>
        public String Label { get; private set; }

        /// <summary>
        /// Position in the list returned by the SDK, starting at 0. Id instead holds the SDK's own
        /// preset index.
        /// </summary>
        public int  Index { get; private set; }

        /// <summary>
        /// Camera that owns this preset
        /// </summary>
        public CameraModel Camera { get; private set; }

        /// <summary>
        /// Returns null when login fails or no PTZ handle is found, and an empty list when the PTZ
        /// has no presets. Login is tried only when the server has no NVR yet.
        /// </summary>
        public static List<Preset> Enumerate(CameraModel camera)
        {
            ResultCode rc = ResultCode.ResultCode_Success;
            Galrarel5ApiWrapper aw = new Galrarel5ApiWrapper();
            if (camera.Server.NVR == null)
            {
                rc = aw.TestLogin(camera.Server, false);
            }
            if (rc != ResultCode.ResultCode_Success)
            {
                return null;
            }

            // Polls every 250 ms for at most 2 seconds, about 8 attempts. When AvCamera is already
            // set, the loop is skipped and AvPtz keeps its earlier value.
            DateTime finishTry = DateTime.Now + TimeSpan.FromSeconds(2);// basically no more than 2 seconds try
            while (DateTime.Now < finishTry && camera.AvCamera == null)
            {
                // These direct casts throw if an id resolves to an entity of another type.
                camera.AvCamera = (IEntityCamera)camera.Server.NVR.GetEntityById(camera.DeviceId);
                camera.AvPtz = (IEntityPtz)camera.Server.NVR.GetEntityById(camera.PtzId);

                if(camera.AvCamera != null)
                {
                    break;
                }

                if (camera.AvCamera == null)
                {
                    Thread.Sleep(250);
                }
            }

            if (camera.AvPtz == null)
            {
                return null;
            }

            List<PtzPreset> apiPresets = camera.AvPtz.Presets;
            List<Preset> presets = new List<Preset>();

            int count = apiPresets.Count;
            for(int i=0; i<count; ++i)
            {
                var p = new Preset((Int32)apiPresets[i].index, 
                                    apiPresets[i].name, 
                                    camera);
                p.Index = i;
                presets.Add(p);
            }

            return presets;
        }

        /// <summary>
        /// Return a string representation of this preset
        /// </summary>
        /// <returns></returns>
        public override String ToString()
        {
            // E.g. Id 3 and label "Gate" give "3. Gate".
            return Id.ToString() + ". " + Label;
        }
    }
}
