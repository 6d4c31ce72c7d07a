/*
 * Forwards a share request to WJUtils, passing the image path first.
 */
using UnityEngine;

public class NCUtils : MonoBehaviour
{
    public static void ShareMore(string text=null,string url=null,string imagePath=null)
    {
        WJUtils.SharePhoto(imagePath, text, url);
    }
}
