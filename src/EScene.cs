/// <summary>
/// Build indexes of the scenes.
/// </summary>
public enum EScene
{
    Preload = 0,
    Game = 1,
}
