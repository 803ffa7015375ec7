// Stand-in for the host program's object that a plug-in talks to. Its licence answers are those
// of a licence server that always refuses: trial mode, no licences, no trial days left.
// DecryptString decodes nothing: it hands back what it was given.
namespace PluginViews
{
    public class HostObject
    {
        public bool IsCurrentMachineServiceMachine { get; set; }
        public string LicenseFolderPath { get; set; }

        public bool IsPluginInTrialMode(short namespaceId)
        {
            return true;
        }

        public int GetPluginTotalLicenseCount(short namespaceId)
        {
            return 0;
        }

        public int GetPluginTrialPeriod(short namespaceId)
        {
            return 0;
        }

        public string DecryptString(string encryptedValue)
        {
            return encryptedValue;
        }
    }
}
