/*
 * Adds a click listener to this object's Button that plays the button sound effect, unless sound
 * effects are muted or the type is not Nomal.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonSoundEffect: MonoBehaviour
{
	public enum ButtonType:int{
		Nomal,
	}

	public ButtonType type;

    // Use this for initialization
    void Start()
    {
        gameObject.GetComponent<Button>().onClick.AddListener(() =>
            {
                if (WJSound2D.MuteSoundEffect)
                    return;
                if (type == ButtonType.Nomal)
                {
                    Common.PlaySoundEffect("SFX:button");
                }
            });
    }
}
