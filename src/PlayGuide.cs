using UnityEngine;

/// <summary>
/// Tutorial hand: shown at the ball of each level until the player's first drag, after which the
/// guide counts as finished and never shows again.
/// </summary>
public class PlayGuide : MonoBehaviour
{
    public static PlayGuide Instance { get; private set; }

    public GameObject Root_Hand;

    void Awake()
    {
        Instance = this;
        Root_Hand.SetActive(false);
    }

    public void Init(GameObject level)
    {
        if (GameData.GetNewGuideFinish())
        {
            Root_Hand.SetActive(false);
            return;
        }
        Root_Hand.transform.position = level.GetComponentInChildren<BallUnit>().transform.position;
        Root_Hand.SetActive(true);
    }

    /// <summary>
    /// Called on every drag; only the first one marks the guide finished.
    /// </summary>
    public void HindHand()
    {
        Root_Hand.SetActive(false);
        if (!GameData.GetNewGuideFinish())
        {
            GameData.SetNewGuideFinish();
        }
    }
}
