using System;

/// <summary>
/// Small helpers shared by the managers: enum flag masks, enum parsing, unique ids and label text.
/// </summary>
public static class SharedFunc
{
    private static int lastUniqueId = 0;

    /// <summary>
    /// Sets the bits of flag in mask. Setting a bit already set changes nothing.
    /// </summary>
    public static void AddBitmask<T>(ref int mask, T flag)
    {
        mask |= Convert.ToInt32(flag);
    }

    /// <summary>
    /// True when every bit of flag is set in mask. A zero flag (NONE) never exists, so
    /// Enum.GetValues positions line up with NPC_INDEX.
    /// </summary>
    public static bool BitmaskExists<T>(int mask, T flag)
    {
        int value = Convert.ToInt32(flag);
        return value != 0 && (mask & value) == value;
    }

    /// <summary>
    /// Parses a member name ignoring case, e.g. "log" to LOG. An unknown name gives the member
    /// NONE if T has one, otherwise T's zero value.
    /// </summary>
    public static T StringToEnum<T>(string value) where T : struct, Enum
    {
        T result;
        if (!string.IsNullOrEmpty(value) && Enum.TryParse<T>(value, true, out result) && Enum.IsDefined(typeof(T), result))
        {
            return result;
        }
        if (Enum.TryParse<T>("NONE", false, out result))
        {
            return result;
        }
        return default(T);
    }

    /// <summary>
    /// An id from the clock that int.Parse accepts: seconds since 2020-01-01 (UTC), raised by one
    /// whenever it would not be larger than the last id handed out in this run.
    /// </summary>
    public static string MakeUniqueID_ByTime()
    {
        int id = (int)(DateTime.UtcNow - new DateTime(2020, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
        if (id <= lastUniqueId)
        {
            id = lastUniqueId + 1;
        }
        lastUniqueId = id;
        return id.ToString();
    }

    /// <summary>
    /// Joins the three parts with every underbar shown as a space, e.g. ("forest_random1", " ",
    /// "#1") gives "forest random1 #1".
    /// </summary>
    public static string GetStringOnUnderbarExcepted(string front, string middle, string back)
    {
        return ExceptUnderbar(front) + ExceptUnderbar(middle) + ExceptUnderbar(back);
    }

    private static string ExceptUnderbar(string text)
    {
        return string.IsNullOrEmpty(text) ? string.Empty : text.Replace('_', ' ');
    }
}
