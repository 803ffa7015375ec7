// Stand-in for the plug-in's licence file. Like a licence server that refuses, it always answers
// trial mode, no licences and no trial days left, whatever file and password it is given.
using System;

namespace Galrarel5Plugin.Licensing
{
    public class VideoLicenseFile : IDisposable
    {
        public bool IsInTrialMode
        {
            get { return true; }
        }

        public int TotalLicenseCount
        {
            get { return 0; }
        }

        public int TrialPeriod
        {
            get { return 0; }
        }

        public void Initialize(string path, string password)
        {
        }

        public void Dispose()
        {
        }
    }
}
