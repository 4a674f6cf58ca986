using System;

namespace Basic.Managers
{
    // The server's clock: server time in seconds since 1970 (UTC), kept running from the moment the server gave it.
    public class TimeManager
    {
        private static TimeManager _instance;
        public static TimeManager instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new TimeManager();
                }
                return _instance;
            }
        }

        private static readonly DateTime _epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        private long _serverTime;
        private DateTime _setAt;

        // The server's time zone, in hours from UTC.
        public int CurTimeZone;

        public TimeManager()
        {
            SetSystemTime((long)(DateTime.UtcNow - _epoch).TotalSeconds);
        }

        public void SetSystemTime(long serverSeconds)
        {
            _serverTime = serverSeconds;
            _setAt = DateTime.UtcNow;
        }

        private long _Now()
        {
            return _serverTime + (long)(DateTime.UtcNow - _setAt).TotalSeconds;
        }

        // Seconds from the given server time to now (with 0: the server time now).
        public long GetTimeInterval(long serverSeconds)
        {
            return _Now() - serverSeconds;
        }

        // Now, on the server's clock, in the server's time zone.
        public DateTime GetNowTime()
        {
            return _epoch.AddSeconds(_Now()).AddHours(CurTimeZone);
        }

        // Seconds as "hh:mm:ss".
        public string ChangeTime(long seconds)
        {
            seconds = Math.Max(0, seconds);
            return ChangeTimeToString((int)(seconds / 3600), (int)(seconds / 60 % 60), (int)(seconds % 60));
        }

        public string ChangeTimeToString(int hour, int minute, int second)
        {
            return hour.ToString("00") + ":" + minute.ToString("00") + ":" + second.ToString("00");
        }

        // Seconds as { days, hours, minutes, seconds }.
        public int[] CalculateCountDown(int seconds)
        {
            return new int[] { seconds / 86400, seconds / 3600 % 24, seconds / 60 % 60, seconds % 60 };
        }
    }
}
