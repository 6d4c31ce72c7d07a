// Stand-in for the company SDK's cross promotion view (CrossPromoView): a native view over the game showing other apps.
using System.Globalization;
using UnityEngine;

/// <summary>The cross promotion view; Init makes the one instance. Ready while ads fill (StandIn.AdsFill).</summary>
public class CrossPromoView
{
    public static CrossPromoView _instance;

    bool visible;

    /// <summary>Makes the view. Prints "[ads] crosspromo init".</summary>
    public static void Init()
    {
        if (_instance == null)
        {
            _instance = new CrossPromoView();
            SdkOut.Print("ads", "crosspromo", "init");
        }
    }

    public bool IsReady()
    {
        return StandIn.AdsFill;
    }

    /// <summary>
    /// Shows the view at a viewport position with a size in pixels and an angle. Prints
    /// "[ads] crosspromo shown &lt;x&gt; &lt;y&gt; &lt;w&gt; &lt;h&gt; &lt;angle&gt;" (two decimals at most).
    /// </summary>
    public void Show(float x, float y, float width, float height, float angle)
    {
        visible = true;
        SdkOut.Print("ads", "crosspromo", "shown", Round(x), Round(y), Round(width), Round(height), Round(angle));
    }

    /// <summary>Hides the view. Prints "[ads] crosspromo hidden" when it was showing.</summary>
    public void Hide()
    {
        if (!visible)
        {
            return;
        }
        visible = false;
        SdkOut.Print("ads", "crosspromo", "hidden");
    }

    static string Round(float value)
    {
        // Adding zero turns -0 into 0.
        return (value + 0f).ToString("0.##", CultureInfo.InvariantCulture);
    }
}
