/// <summary>
/// How a skin is had: free skins are always owned, coin skins are bought in the skin window, the
/// others come from key chests, the gift bundle, the daily reward or the turntable.
/// </summary>
public enum ESkinType
{
    Free,
    Coin,
    Key,
    Gift,
    Login,
    Turntable,
}
