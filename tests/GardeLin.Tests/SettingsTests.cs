using System.Configuration;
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
    }
}
