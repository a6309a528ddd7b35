using System;
using System.IO;
using System.Linq;
using Autodesk.Windows;
using PelteDexHost;
using Xunit;

namespace PelteDex.Tests
{
    public class StartupTests
    {
        [Fact]
        public void OnStartupAddsTheAxisTab()
        {
            Host host = Host.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PelteDex.addin"));

            Assert.Contains(ComponentManager.Ribbon.Tabs, t => t.Id == "Axis");
        }
    }
}
