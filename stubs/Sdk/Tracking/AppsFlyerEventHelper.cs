// Stand-in for the AppsFlyer attribution helper (AppsFlyerEventHelper): start and stop of tracking.
/// <summary>Starts the attribution SDK; StopTracking silences every tracking stand-in.</summary>
public static class AppsFlyerEventHelper
{
    /// <summary>Prints "[track] appsflyer init".</summary>
    public static void Init(string devKey, string appId)
    {
        SdkOut.Track("appsflyer", "init");
    }

    /// <summary>Stops all tracking. Prints "[track] stop" once; the tracking stand-ins print nothing more.</summary>
    public static void StopTracking()
    {
        if (SdkStandIn.TrackingStopped)
        {
            return;
        }
        SdkOut.Track("stop");
        SdkStandIn.TrackingStopped = true;
    }
}
