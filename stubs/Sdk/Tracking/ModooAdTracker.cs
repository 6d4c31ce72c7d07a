// Stand-in for the ad tracking helper ModooAdTracker: its start.
/// <summary>Starts the ad attribution tracker.</summary>
public static class ModooAdTracker
{
    /// <summary>Prints "[track] adtracker init".</summary>
    public static void Init()
    {
        SdkOut.Track("adtracker", "init");
    }
}
