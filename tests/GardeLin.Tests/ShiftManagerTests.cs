using System;
using GardeLin;
using GardeLin.Properties;
using Xunit;

namespace GardeLin.Tests
{
    /// <summary>
    /// ShiftManager reads the local clock, so each case moves the clock's time zone (Mono reads TZ)
    /// to put the local hour where the case needs it, at least an hour from any shift start.
    /// </summary>
    public class ShiftManagerTests : IDisposable
    {
        private readonly string _tz = Environment.GetEnvironmentVariable("TZ");

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("TZ", _tz);
            TimeZoneInfo.ClearCachedData();
        }

        [Theory]
        // day third shift (starts in the evening): 06:00, 14:00, 22:00
        [InlineData(6, 14, 22, 10, 1u)]
        [InlineData(6, 14, 22, 18, 2u)]
        [InlineData(6, 14, 22, 23, 3u)]
        [InlineData(6, 14, 22, 3, 3u)]
        // night third shift (starts after midnight): 06:00, 14:00, 02:00
        [InlineData(6, 14, 2, 18, 2u)]
        [InlineData(6, 14, 2, 4, 3u)]
        [InlineData(6, 14, 2, 0, 2u)]
        public void ShiftFollowsTheStartTimes(int first, int second, int third, int localHour, uint shift)
        {
            Settings.Default.ShiftFirstStartTime = DateTime.Today.AddHours(first);
            Settings.Default.ShiftSecondStartTime = DateTime.Today.AddHours(second);
            Settings.Default.ShiftThirdStartTime = DateTime.Today.AddHours(third);
            int offset = ((localHour - DateTime.UtcNow.Hour) % 24 + 36) % 24 - 12;
            Environment.SetEnvironmentVariable("TZ", "Etc/GMT" + (offset > 0 ? "-" : "+") + Math.Abs(offset));
            TimeZoneInfo.ClearCachedData();
            Assert.InRange((DateTime.Now.Hour - localHour + 24) % 24, 0, 1);

            Assert.Equal(shift, ShiftManager.GetShiftFromCurrentTime());
        }
    }
}
