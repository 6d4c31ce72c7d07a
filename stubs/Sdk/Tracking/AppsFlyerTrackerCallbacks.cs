// Stand-in for the AppsFlyer plugin's callbacks (AppsFlyerTrackerCallbacks): the receipt validation callback.
/// <summary>Holds the receipt validation callback; the stand-in store never validates receipts, so it is not raised.</summary>
public class AppsFlyerTrackerCallbacks
{
    public delegate void ReceiptValidateDelegate(bool result, string param);

    public static ReceiptValidateDelegate receiptValidateDelegate;
}
