// Weekday as the server counts it (27004): Monday is 1.
public enum Week
{
    Monday = 1,
    Tuesday = 2,
    Wednesday = 3,
    Thursday = 4,
    Friday = 5,
    Saturday = 6,
    /// <summary>
    /// Sunday is 7 here, not 0 as in System.DayOfWeek.
    /// </summary>
    Sunday = 7,
}
