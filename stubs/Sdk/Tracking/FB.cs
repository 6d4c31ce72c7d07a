// Stand-in for the Facebook SDK (Facebook.Unity.FB): whether it was initialised.
namespace Facebook.Unity
{
    public static class FB
    {
        /// <summary>True once the company SDK was started (WJUtils.Start initialises Facebook).</summary>
        public static bool IsInitialized { get; internal set; }
    }
}
