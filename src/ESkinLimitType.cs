/// <summary>
/// Own: the skin is kept for good. Time: it is lent until a time stamp.
/// </summary>
public enum ESkinLimitType
{
    Own,
    Time,
}
