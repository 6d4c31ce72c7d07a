// Stand-in for the company's analytics helper (RenveVanHelper): game events, ad events and the Unix time helper.
using System;

/// <summary>Sends the game's analytics events; each prints one "[track]" line (none once tracking was stopped).</summary>
public static class RenveVanHelper
{
    public enum ADS_FAILED
    {
        Cooldown,
        NetworkNotReachable,
        NotReady,
        UserCancel,
    }

    static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    /// <summary>Prints "[track] &lt;event&gt; &lt;arg&gt; ..." (texts with spaces or empty in double quotes).</summary>
    public static void Track(string eventName, params object[] args)
    {
        object[] parts = new object[(args == null ? 0 : args.Length) + 1];
        parts[0] = eventName;
        if (args != null)
        {
            Array.Copy(args, 0, parts, 1, args.Length);
        }
        SdkOut.Track(parts);
    }

    /// <summary>Prints "[track] ads &lt;adsType&gt; &lt;action&gt; &lt;placement&gt;".</summary>
    public static void TrackADS(string adsType, int action, int placement)
    {
        SdkOut.Track("ads", adsType, action, placement);
    }

    /// <summary>Prints "[track] ads &lt;adsType&gt; &lt;action&gt; &lt;placement&gt; &lt;reason&gt;".</summary>
    public static void TrackADS(string adsType, int action, int placement, ADS_FAILED reason)
    {
        SdkOut.Track("ads", adsType, action, placement, reason);
    }

    /// <summary>Whole seconds from 1970-01-01 UTC to the given time (a local or unspecified time is taken as local).</summary>
    public static long ConvertToUnixTimestamp(DateTime date)
    {
        DateTime utc = date.Kind == DateTimeKind.Utc ? date : date.ToUniversalTime();
        return (long)Math.Floor((utc - UnixEpoch).TotalSeconds);
    }
}
