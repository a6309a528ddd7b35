using System;
using System.IO;
using PelteDexHost;
using Xunit;

// The add-in and the stand-in host keep static state (the ribbon, the updater registry), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PelteDex.Tests
{
    /// <summary>The host of all tests: started once, as the real host starts an add-in once per session.</summary>
    internal static class TestHost
    {
        private static readonly Lazy<Host> host = new Lazy<Host>(() => Host.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PelteDex.addin")));

        public static Host Host => host.Value;

        /// <summary>A fresh copy of example/model.json, for a test to open, change and save.</summary>
        public static string CopyModel()
        {
            string path = Path.Combine(Path.GetTempPath(), "PelteDexTests", Guid.NewGuid().ToString("N"), "model.json");
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "model.json"), path);
            return path;
        }
    }
}
