// Part of the Unity engine stand-in: SystemLanguage, the languages the game tells apart, with Unity's numbering.
namespace UnityEngine
{
    public enum SystemLanguage
    {
        Chinese = 6,
        English = 10,
        ChineseSimplified = 40,
        ChineseTraditional = 41
    }
}
