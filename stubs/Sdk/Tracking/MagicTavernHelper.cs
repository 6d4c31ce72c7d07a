// Stand-in for the tracking helper MagicTavernHelper: its start and the app start event.
/// <summary>Starts the analytics SDK and sends its app start event.</summary>
public static class MagicTavernHelper
{
    /// <summary>Prints "[track] magictavern init".</summary>
    public static void Init(string appId, string appKey)
    {
        SdkOut.Track("magictavern", "init");
    }

    /// <summary>Prints "[track] appstart".</summary>
    public static void TriggerAppStartEvent()
    {
        SdkOut.Track("appstart");
    }
}
