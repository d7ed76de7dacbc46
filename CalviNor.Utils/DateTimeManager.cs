using System;
using System.Globalization;
using System.Threading;

namespace CalviNor.Utils
{
    /// <summary>
    /// The clock the windows and layers show their data at. The display time is the current time moved by an
    /// offset; while the clock runs, DisplayTimeChanged is raised at each full minute (on a timer thread).
    /// </summary>
    public class DateTimeManager
    {
        public enum DateTimeFormats { DefaultDate, DefaultDateWithHour, ShortDateHoursMinutesSeconds, SqlDateOnly, dd_MM_yyyy }

        private static readonly DateTimeManager instance = new DateTimeManager();
        private readonly Timer timer;
        private TimeSpan offset = TimeSpan.Zero;

        private DateTimeManager()
        {
            MaxOffsetFromDisplayTime = TimeSpan.FromMinutes(30);
            timer = new Timer(state => OnDisplayTimeChanged());
            timer.Change(TimeToNextMinute(), TimeSpan.FromMinutes(1));
        }

        public static DateTimeManager Instance
        {
            get { return instance; }
        }

        public event EventHandler<EventArgs> DisplayTimeChanged;

        public DateTime Now
        {
            get { return DateTime.Now; }
        }

        public DateTime DisplayTime
        {
            get { return Now + offset; }
        }

        /// <summary>Data within this time of the display time is shown as being at the display time.</summary>
        public TimeSpan MaxOffsetFromDisplayTime { get; set; }

        /// <summary>The current time without its seconds.</summary>
        public DateTime PreviousFullMinute
        {
            get { DateTime now = Now; return new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, 0); }
        }

        /// <summary>Stops the per-minute updates of the display time.</summary>
        public void Stop()
        {
            timer.Change(Timeout.Infinite, Timeout.Infinite);
        }

        /// <summary>Brings the display time back to the current time.</summary>
        public void ResetOffSet()
        {
            offset = TimeSpan.Zero;
            OnDisplayTimeChanged();
        }

        public static string FormattedDate(DateTime date, DateTimeFormats format)
        {
            switch (format)
            {
                case DateTimeFormats.DefaultDateWithHour: return date.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);
                case DateTimeFormats.ShortDateHoursMinutesSeconds: return date.ToString("d", CultureInfo.CurrentCulture) + date.ToString(" HH:mm:ss", CultureInfo.InvariantCulture);
                case DateTimeFormats.dd_MM_yyyy: return date.ToString("dd-MM-yyyy", CultureInfo.InvariantCulture);
                default: return date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            }
        }

        private static TimeSpan TimeToNextMinute()
        {
            DateTime now = DateTime.Now;
            return TimeSpan.FromSeconds(60 - now.Second) - TimeSpan.FromMilliseconds(now.Millisecond);
        }

        private void OnDisplayTimeChanged()
        {
            EventHandler<EventArgs> handler = DisplayTimeChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }
    }
}
