using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GardeLin.Properties;
using Xunit;

namespace GardeLin.Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// Under Mono, GardeLin.exe.config declaring the userSettings section makes Settings.Save
        /// write no values, so a change on the Settings tab is lost at the next start.
        /// </summary>
        [Fact]
        public void TheExeConfigLeavesTheUserSettingsToTheSettingsProvider()
        {
            Configuration exe = ConfigurationManager.OpenExeConfiguration(typeof(Settings).Assembly.Location);
            Assert.True(exe.HasFile);
            Assert.Null(exe.GetSectionGroup("userSettings"));
        }

        /// <summary>One start of the program's settings: an AppDomain with GardeLin.exe.config.</summary>
        public class Start : MarshalByRefObject
        {
            /// <summary>Sets the home position on the Settings tab and presses Save; null only reads.</summary>
            public string Run(string homePosition)
            {
                if (homePosition != null)
                    using (Form f = new Form())
                    {
                        SettingsManager tab = new SettingsManager();
                        f.Controls.Add(tab);
                        f.Show();
                        Settings.Default.AxisLabelApplicationHomePositionMM = double.Parse(homePosition);
                        tab.Controls.OfType<Button>().Single().PerformClick();
                    }
                return Settings.Default.AxisLabelApplicationHomePositionMM + " " + Settings.Default.DatabaseLoggingConnectionString;
            }
        }

        private static string RunStart(string homePosition)
        {
            string bin = Path.GetDirectoryName(typeof(Settings).Assembly.Location);
            AppDomain d = AppDomain.CreateDomain("GardeLin", null,
                new AppDomainSetup { ApplicationBase = bin, ConfigurationFile = Path.Combine(bin, "GardeLin.exe.config") });
            try { return ((Start)d.CreateInstanceFromAndUnwrap(typeof(Start).Assembly.Location, typeof(Start).FullName)).Run(homePosition); }
            finally { AppDomain.Unload(d); }
        }

        [Fact]
        public void SaveOnTheSettingsTabKeepsEveryValueForTheNextStart()
        {
            // The user settings go to a temporary folder (Mono's LocalApplicationData).
            string home = Environment.GetEnvironmentVariable("XDG_DATA_HOME"), dir = Path.Combine(Path.GetTempPath(), "gardelin-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", dir);
            try
            {
                Assert.Equal("6 Data Source=|DataDirectory|/Logging.sdf", RunStart("6"));
                Assert.Equal("6 Data Source=|DataDirectory|/Logging.sdf", RunStart(null));
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", home);
                if (Directory.Exists(dir)) Directory.Delete(dir, true);
            }
        }
    }
}
