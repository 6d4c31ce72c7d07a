/// <summary>
/// How a skin is had: free skins are always owned, coin skins are bought in the skin window, the
/// others come from key chests or the gift bundle.
/// </summary>
public enum ESkinType
{
    Free,
    Coin,
    Key,
    Gift,
}
