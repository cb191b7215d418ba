using System;

public class TimeTools
{
    /// <summary>
    /// Whole seconds from 1970-01-01 to the time, on the time's own clock (no time zone conversion).
    /// </summary>
    public static int ConvertDateTimeInt(DateTime time) {
        return (int)(time - new DateTime(1970, 1, 1)).TotalSeconds;
    }
}
