using System;

namespace CalviNor.Utils
{
    /// <summary>The time stamps of the model HDF5 files: six numbers, year, month, day, hour, minute, second.</summary>
    public static class TimeFunctions
    {
        public static float[] FloatFromTime(DateTime time)
        {
            return new float[] { time.Year, time.Month, time.Day, time.Hour, time.Minute, time.Second + time.Millisecond / 1000f };
        }

        public static DateTime MohidToDotNetTime(float[] time)
        {
            return new DateTime((int)time[0], (int)time[1], (int)time[2], (int)time[3], (int)time[4], 0).AddSeconds(Math.Round(time[5], 3));
        }
    }
}
