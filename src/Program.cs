using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: does the Unity player's part for this game. It registers the builders of the two
/// scenes, loads the loading scene and hands over to the player loop, which reads typed commands.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        RegisterScenes();
        SceneManager.LoadScene((int)EScene.Preload);
        Player.Run(args);
    }

    /// <summary>
    /// Scene 0 holds the application object; scene 1 the camera, the game flow, the ball input, the
    /// tutorial hand and the background. Tests call this to boot the game as the program does.
    /// </summary>
    public static void RegisterScenes()
    {
        SceneManager.RegisterScene((int)EScene.Preload, () =>
        {
            new GameObject("ApplicationScene").AddComponent<ApplicationScene>();
        });
        SceneManager.RegisterScene((int)EScene.Game, BuildGameScene);
    }

    static void BuildGameScene()
    {
        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 12, -12);
        camera.transform.eulerAngles = new Vector3(45, 0, 0);
        camera.AddComponent<Camera>();

        GameObject background = Inactive("Background");
        background.AddComponent<BackgroundManager>().m_BG = new Image[]
        {
            Child(background, "BG_Show").AddComponent<Image>(),
            Child(background, "BG_Tween").AddComponent<Image>(),
        };
        background.SetActive(true);

        GameObject guide = Inactive("PlayGuide");
        guide.AddComponent<PlayGuide>().Root_Hand = Child(guide, "Hand");
        guide.SetActive(true);

        GameObject game = Inactive("GameManager");
        GameManager manager = game.AddComponent<GameManager>();
        manager.m_LineRenderer = game.AddComponent<LineRenderer>();
        manager.m_DragLine = Child(game, "DragLine").transform;
        manager.m_DragPoint = Child(game, "DragPoint").transform;
        game.SetActive(true);

        new GameObject("BallController").AddComponent<BallController>();
    }

    /// <summary>
    /// Built inactive so that, as with a scene's own objects, the fields are bound before Awake.
    /// </summary>
    static GameObject Inactive(string name)
    {
        GameObject obj = new GameObject(name);
        obj.SetActive(false);
        return obj;
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject obj = new GameObject(name);
        obj.transform.SetParent(parent.transform, false);
        return obj;
    }
}
