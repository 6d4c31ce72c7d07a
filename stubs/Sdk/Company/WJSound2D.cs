// Stand-in for the company SDK's 2D sound player (WJSound2D): mute flags kept in PlayerPrefs, effects and background music.
using UnityEngine;

/// <summary>Plays sound effects and the background music; the mute flags persist in PlayerPrefs (1 = muted).</summary>
public static class WJSound2D
{
    /// <summary>Sound effects muted (PlayerPrefs "isSound2DMuteSoundEffect"). Setting prints "[sound] mute effect 1|0".</summary>
    public static bool MuteSoundEffect
    {
        get { return PlayerPrefs.GetInt("isSound2DMuteSoundEffect", 0) == 1; }
        set { SetMute("isSound2DMuteSoundEffect", "effect", value); }
    }

    /// <summary>Background music muted (PlayerPrefs "isSound2DMuteBackground"). Setting prints "[sound] mute background 1|0".</summary>
    public static bool MuteBackground
    {
        get { return PlayerPrefs.GetInt("isSound2DMuteBackground", 0) == 1; }
        set { SetMute("isSound2DMuteBackground", "background", value); }
    }

    static void SetMute(string key, string what, bool muted)
    {
        PlayerPrefs.SetInt(key, muted ? 1 : 0);
        PlayerPrefs.Save();
        SdkOut.Print("sound", "mute", what, muted ? 1 : 0);
    }

    /// <summary>Plays an effect clip by name. Prints "[sound] effect &lt;name&gt;" unless effects are muted.</summary>
    public static void PlaySoundEffect(string name, bool loop = false, float volume = 1f)
    {
        if (MuteSoundEffect)
        {
            return;
        }
        SdkOut.Print("sound", "effect", name);
    }

    /// <summary>Plays a background music clip by name, looping. Prints "[sound] background &lt;name&gt;" unless muted.</summary>
    public static void PlayBackground(string name, float volume = 1f)
    {
        if (MuteBackground)
        {
            return;
        }
        SdkOut.Print("sound", "background", name);
    }

    /// <summary>Stops every playing effect. Prints "[sound] stop effects".</summary>
    public static void StopAllEffect()
    {
        SdkOut.Print("sound", "stop", "effects");
    }
}
