// Example host: stands in for the host program's start of the plug-in, and does that part only.
// It creates the plug-in, hands it a host object, starts it and its logging, prints its
// specification and licence, and, as a host goes on only with a valid licence, stops when the
// licence is refused.
using System;
using System.IO;
using Galrarel5Plugin;
using PluginViews;

namespace ExampleHost
{
    public static class Program
    {
        /// <summary>
        /// The one argument, if given, is the folder for the licence file and the logs.
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            var folder = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "Galrarel5Host");
            Directory.CreateDirectory(folder);

            var plugin = new Galrarel5Video();
            plugin.Initialize(new HostObject { LicenseFolderPath = folder });
            plugin.InitializeLogging(folder);
            Console.WriteLine(plugin.PluginSpecification);

            var validLicense = plugin.ValidLicense;
            Console.WriteLine("ValidLicense: " + validLicense);
            try
            {
                if (!validLicense)
                {
                    Console.WriteLine("The plug-in's licence is refused, so the host stops here.");
                    return 1;
                }
                Console.WriteLine("The plug-in is ready.");
                return 0;
            }
            finally
            {
                plugin.Dispose();
            }
        }
    }
}
