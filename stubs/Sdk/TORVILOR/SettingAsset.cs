// Stand-in for the company SDK's settings (TORVILOR): the settings asset.
using UnityEngine;

namespace TORVILOR
{
    /// <summary>The SDK's settings; the language starts from the system language.</summary>
    public class SettingAsset : ScriptableObject
    {
        public SystemLanguage Language = Application.systemLanguage;
    }
}
