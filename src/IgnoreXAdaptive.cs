/*
 * On iPhone X series devices, sets this RectTransform's top offset to 107.
 */
using UnityEngine;

public class IgnoreXAdaptive : MonoBehaviour
{
    void Start()
    {
        if (!TUtility.IsIphoneXSeries())
            return;
        RectTransform rectTrans = gameObject.GetComponent<RectTransform>();
        if (UIManager.Instance == null || rectTrans == null)
        {
            return;
        }
        rectTrans.offsetMax = new Vector2(0, 107f);
    }
}
