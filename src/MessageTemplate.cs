/*
 * Builds a static table of notification texts on first use and returns entries by key. Dic fills
 * the table once, guarded by msIsInit, and Tem calls it before every lookup, so callers need no
 * set-up call.
 */
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Fixed table of the local notification texts, looked up like SoundTemplate and StoreTemplate.
/// </summary>
public class MessageTemplate
{
    #region Public Fields

    public string key;
    public string Text;

    #endregion Public Fields

    #region Protected Fields

    protected static Dictionary<string, MessageTemplate> msData = new Dictionary<string, MessageTemplate>();
    protected static bool msIsInit = false;

    #endregion Protected Fields

    #region Public Methods

    public static Dictionary<string, MessageTemplate> Dic()
    {
        if (!msIsInit)
        {
            // The flag is raised before the adds, so later calls return the same table without
            // refilling it, and no key is added twice.
            msIsInit = true;
            MessageTemplate tmp;

            tmp = new MessageTemplate();
            tmp.key = "notify:nextday";
            tmp.Text = "New levels are waiting for you. Come back and knock them all down!";

            msData.Add(tmp.key, tmp);

            tmp = new MessageTemplate();
            tmp.key = "notify:thirdday";
            tmp.Text = "Your daily reward is ready. Don't miss it!";

            msData.Add(tmp.key, tmp);

            tmp = new MessageTemplate();
            tmp.key = "notify:fourthday";
            tmp.Text = "The dominoes miss you! One perfect shot is all it takes.";

            msData.Add(tmp.key, tmp);
        }
        return msData;
    }

    public static MessageTemplate Tem(params object[] keys)
    {
        Dic();

        // The parts are joined with ":", so Tem("notify", "nextday") finds the entry with key
        // "notify:nextday". At least one part is required, because keys[0] is read.
        StringBuilder key = new StringBuilder(keys[0].ToString());

        if (keys.Length > 1)
        {
            for (int i = 1; i < keys.Length; ++i)
            {
                key.Append(":").Append(keys[i].ToString());
            }
        }
        MessageTemplate tmp;
        if (msData.TryGetValue(key.ToString(), out tmp))
        {
            return tmp;
        }
        else
        {
            // An unknown key gives null, so callers must check the result before reading Text.
            return null;
        }
    }

    #endregion Public Methods
}
