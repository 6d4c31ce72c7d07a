// Stand-in for the attribution tracking helper (EventTrackingHelper): named events and purchases.
/// <summary>Sends attribution events; each prints one "[track]" line (none once tracking was stopped).</summary>
public static class EventTrackingHelper
{
    /// <summary>Prints "[track] event &lt;name&gt;" (a name with spaces in double quotes).</summary>
    public static void TrackEvent(string eventName)
    {
        SdkOut.Track("event", eventName);
    }

    /// <summary>Prints "[track] purchase &lt;price&gt; &lt;currency&gt; &lt;transactionId&gt; &lt;sku&gt;".</summary>
    public static void TrackPuchaseEvent(float price, string currency, string transactionId, string sku)
    {
        SdkOut.Track("purchase", price, currency, transactionId, sku);
    }
}
