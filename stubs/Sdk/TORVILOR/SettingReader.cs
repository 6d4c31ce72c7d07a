// Stand-in for the company SDK's settings (TORVILOR): the reader of the SDK's settings asset.
namespace TORVILOR
{
    /// <summary>Gives the SDK's SettingAsset through ScriptableObject.</summary>
    public class SettingReader : IScriptableObjectReader<SettingReader, SettingAsset>
    {
    }
}
