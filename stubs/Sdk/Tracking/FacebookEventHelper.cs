// Stand-in for the Facebook events helper (FacebookEventHelper): the app activation event.
/// <summary>Sends the app activation event to Facebook.</summary>
public static class FacebookEventHelper
{
    /// <summary>Prints "[track] activate".</summary>
    public static void TrackAppActivateEvent()
    {
        SdkOut.Track("activate");
    }
}
