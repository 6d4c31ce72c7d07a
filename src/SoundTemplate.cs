/*
 * Holds a fixed table of sound entries keyed by strings such as Common:button, built lazily on
 * first use. Dic fills the shared static dictionary once and returns it. Lis and Tem both call Dic
 * first. Lis returns every entry whose key begins with the given colon-joined segments, and Tem
 * returns the single entry whose key equals them, or null.
 */
using System;
using System.Collections.Generic;
using System.Text;

public class SoundTemplate
{
    #region Public Fields

    /// <summary>
    /// Key in segment:segment form. It must be unique, because Dic adds entries with
    /// Dictionary.Add, which throws on a duplicate key.
    /// </summary>
    public string key;
    public string MutexSoundID;
    public string MutexAndStopSoundID;
    public string Name;

    public float Delay;

    public bool IsLoop;

    public float Volume;

    #endregion Public Fields

    #region Protected Fields

    /// <summary>
    /// Shared by all callers; entries are added once and never removed here.
    /// </summary>
    protected static Dictionary<string, SoundTemplate> msData = new Dictionary<string, SoundTemplate>();
    /// <summary>
    /// Set before filling, so the table is built only on the first Dic call.
    /// </summary>
    protected static bool msIsInit = false;

    #endregion Protected Fields

    #region Public Methods

    /// <summary>
    /// Adds a colon after each argument and after each stored key, so matching works on whole
    /// segments. Lis("Common") builds "Common:" and matches "Common:bg:", but Lis("Comm") builds
    /// "Comm:" and matches nothing. With no arguments the prefix is empty and every entry is
    /// returned, in dictionary enumeration order.
    /// </summary>
    public static List<SoundTemplate> Lis(params object[] keys)
    {
        Dic();

        string key = string.Empty;

        foreach (var item in keys)
        {
            key += item.ToString() + ":";
        }

        List<SoundTemplate> res = new List<SoundTemplate>();

        foreach (var item in msData)
        {
            if ((item.Key.ToString() + ":").StartsWith(key))
            {
                res.Add(item.Value);
            }
        }

        return res;
    }

    /// <summary>
    /// Returns the live shared dictionary, so any change a caller makes is seen by later Lis and
    /// Tem calls.
    /// </summary>
    public static Dictionary<string, SoundTemplate> Dic()
    {
        if (!msIsInit)
        {
            msIsInit = true;
            SoundTemplate tmp;

            tmp = new SoundTemplate();
            tmp.key = "Common:button";
            tmp.MutexSoundID = string.Empty;
            tmp.MutexAndStopSoundID = string.Empty;
            tmp.Name = "button";
            tmp.Delay = 0;

            tmp.IsLoop = false;

            tmp.Volume = 1;

            msData.Add(tmp.key, tmp);

            tmp = new SoundTemplate();
            tmp.key = "Common:bg";
            tmp.MutexSoundID = string.Empty;
            tmp.MutexAndStopSoundID = string.Empty;
            tmp.Name = "bg";
            tmp.Delay = 0;

            // Of all the entries, only bg loops.
            tmp.IsLoop = true;

            tmp.Volume = 1;

            msData.Add(tmp.key, tmp);

            tmp = new SoundTemplate();
            tmp.key = "Common:bounce";
            tmp.MutexSoundID = string.Empty;
            tmp.MutexAndStopSoundID = string.Empty;
            tmp.Name = "bounce";
            tmp.Delay = 0;

            tmp.IsLoop = false;

            tmp.Volume = 1;

            msData.Add(tmp.key, tmp);

            tmp = new SoundTemplate();
            tmp.key = "Common:domino";
            tmp.MutexSoundID = string.Empty;
            tmp.MutexAndStopSoundID = string.Empty;
            // Unlike the other entries, this Name holds three colon-separated names in one field.
            tmp.Name = "domino:domino1:domino2";
            tmp.Delay = 0;

            tmp.IsLoop = false;

            tmp.Volume = 1;

            msData.Add(tmp.key, tmp);

            tmp = new SoundTemplate();
            tmp.key = "Common:win";
            tmp.MutexSoundID = string.Empty;
            tmp.MutexAndStopSoundID = string.Empty;
            tmp.Name = "win";
            tmp.Delay = 0;

            tmp.IsLoop = false;

            tmp.Volume = 1;

            msData.Add(tmp.key, tmp);

            tmp = new SoundTemplate();
            tmp.key = "Common:fail";
            tmp.MutexSoundID = string.Empty;
            tmp.MutexAndStopSoundID = string.Empty;
            tmp.Name = "fail";
            tmp.Delay = 0;

            tmp.IsLoop = false;

            tmp.Volume = 1;

            msData.Add(tmp.key, tmp);

            tmp = new SoundTemplate();
            tmp.key = "Common:boom";
            tmp.MutexSoundID = string.Empty;
            tmp.MutexAndStopSoundID = string.Empty;
            tmp.Name = "boom";
            tmp.Delay = 0;

            tmp.IsLoop = false;

            tmp.Volume = 1;

            msData.Add(tmp.key, tmp);

            tmp = new SoundTemplate();
            tmp.key = "Common:turntable";
            tmp.MutexSoundID = string.Empty;
            tmp.MutexAndStopSoundID = string.Empty;
            tmp.Name = "turntable";
            tmp.Delay = 0;

            tmp.IsLoop = false;

            tmp.Volume = 1;

            msData.Add(tmp.key, tmp);

            tmp = new SoundTemplate();
            tmp.key = "Common:coins";
            tmp.MutexSoundID = string.Empty;
            tmp.MutexAndStopSoundID = string.Empty;
            tmp.Name = "coins";
            tmp.Delay = 0;

            tmp.IsLoop = false;

            tmp.Volume = 1;

            msData.Add(tmp.key, tmp);

            tmp = new SoundTemplate();
            tmp.key = "Common:pickup";
            tmp.MutexSoundID = string.Empty;
            tmp.MutexAndStopSoundID = string.Empty;
            tmp.Name = "pickup";
            tmp.Delay = 0;

            tmp.IsLoop = false;

            tmp.Volume = 1;

            msData.Add(tmp.key, tmp);
        }
        return msData;
    }

    /// <summary>
    /// Joins the arguments with colons and no trailing colon, so Tem("Common", "bg") looks up
    /// "Common:bg". At least one argument is needed, because keys[0] is read. A key that is not
    /// found returns null instead of throwing.
    /// </summary>
    public static SoundTemplate Tem(params object[] keys)
    {
        Dic();

        StringBuilder key = new StringBuilder(keys[0].ToString());

        if (keys.Length > 1)
        {
            for (int i = 1; i < keys.Length; ++i)
            {
                key.Append(":").Append(keys[i].ToString());
            }
        }
        SoundTemplate tmp;
        if (msData.TryGetValue(key.ToString(), out tmp))
        {
            return tmp;
        }
        else
        {
            return null;
        }
    }

    #endregion Public Methods
}
