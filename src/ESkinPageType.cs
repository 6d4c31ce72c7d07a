/// <summary>
/// The kind of a skin window page, which decides its bottom buttons.
/// </summary>
public enum ESkinPageType
{
    Buy,
    Key,
    Gift,
}
