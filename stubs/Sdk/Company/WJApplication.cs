// Stand-in for the company SDK (WJApplication): the application object kept across scene loads.
using UnityEngine;

/// <summary>Base of the application's first behaviour: kept across scene loads, calls SuperOnAwake on Awake.</summary>
public class WJApplication : MonoBehaviour
{
    protected void Awake()
    {
        DontDestroyOnLoad(gameObject);
        SuperOnAwake();
    }

    /// <summary>The application's start-up; overrides call the base first or last as they need.</summary>
    protected virtual void SuperOnAwake()
    {
    }
}
