/// <summary>
/// Where a skin came from; sent as a number with the skin tracking, None sends nothing.
/// </summary>
public enum ESkinUnlockTypeMT
{
    None = 0,
    CoinBuy = 1,
    NoAdsGift = 2,
    KeyChest = 3,
    Login = 4,
    Turntable = 5,
}
