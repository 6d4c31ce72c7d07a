// Stand-in for the company SDK's settings (TORVILOR): the reader base that holds one settings asset.
namespace TORVILOR
{
    /// <summary>Gives the one asset of type TAsset, made on first use (and again if it was destroyed).</summary>
    public abstract class IScriptableObjectReader<TReader, TAsset>
        where TReader : IScriptableObjectReader<TReader, TAsset>
        where TAsset : UnityEngine.ScriptableObject, new()
    {
        static TAsset asset;

        public static TAsset ScriptableObject
        {
            get
            {
                if (asset == null)
                {
                    asset = new TAsset();
                }
                return asset;
            }
        }

        /// <summary>Forgets the asset, so the next use makes a new one (tests).</summary>
        internal static void Forget()
        {
            asset = null;
        }
    }
}
