using System;
using GardeLin.Properties;

namespace GardeLin
{
	public class ShiftManager
	{
        /// <summary>
        /// Compares only the local time of day and assumes the first start is before the second.
        /// With starts at 06:00, 14:00 and 22:00, 07:00 gives 1, 15:00 gives 2 and 03:00 gives 3.
        /// A third start before noon is taken as after midnight: with 02:00, 01:00 gives 2.
        /// </summary>
        public static uint GetShiftFromCurrentTime()
        {
            DateTime time = DateTime.Now;

            if ((time.TimeOfDay.Ticks >= Settings.Default.ShiftFirstStartTime.TimeOfDay.Ticks)
                    && (time.TimeOfDay.Ticks < Settings.Default.ShiftSecondStartTime.TimeOfDay.Ticks))
                return 1;
            else if ((time.TimeOfDay.Ticks < Settings.Default.ShiftFirstStartTime.TimeOfDay.Ticks)
                && (time.TimeOfDay.Ticks >= Settings.Default.ShiftThirdStartTime.TimeOfDay.Ticks))
                return 3;
            else if (time.TimeOfDay.Ticks >= Settings.Default.ShiftSecondStartTime.TimeOfDay.Ticks)
            {
                // A third start before noon means shift 3 begins after midnight, so all time from
                // the second start until midnight is shift 2.
                if (Settings.Default.ShiftThirdStartTime.TimeOfDay.Hours < 12)
                    return 2;
                else
                {
                    if (time.TimeOfDay.Ticks < Settings.Default.ShiftThirdStartTime.TimeOfDay.Ticks)
                        return 2;
                    else
                        return 3;
                }
            }
            else if (Settings.Default.ShiftThirdStartTime.TimeOfDay.Hours < 12)
                return 2;
            else
                return 3;
        }
	}
}
