/*
 * Static helpers for formatting second counts as clock text, picking a weighted random award
 * index, checking the device model, spawning self-destroying particles and triggering vibration.
 * The day-based formatters take their day text from LocalizationSetting.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public static class TUtility
{
    public static long TimestampNow
    {
        get
        {
            // Uses local time, DateTime.Now, rather than UTC as input to the conversion.
            return RenveVanHelper.ConvertToUnixTimestamp(System.DateTime.Now);
        }
    }

    public static string GetTimeLED_Min(int total)
    {
        int sec = total % 60;   //总共有多少秒  分
        int mint = total / 60;

        // Minutes are not capped at 59: 125 gives "02:05" and 3725 gives "62:05".
        return string.Format("{0}:{1}", mint.ToString().PadLeft(2, '0'), sec.ToString().PadLeft(2, '0'));
    }

    public static string GetTimeLED_Hour(int total)
    {
        int hour = total / 3600;
        total = total % 3600;
        int mint = total / 60;
        int sec = total % 60;
        // For example, 3725 seconds gives 1 hour, 2 minutes and 5 seconds, which prints as
        // "01:02:05".
        return string.Format("{0}:{1}:{2}", hour.ToString().PadLeft(2, '0'), mint.ToString().PadLeft(2, '0'), sec.ToString().PadLeft(2, '0'));
    }

    public static string GetTimeLED_Day(int total)
    {
        // Negative input is clamped to zero before splitting.
        if (total < 0) total = 0;
        int day = total / 86400;
        total = total % 86400;
        int hour = total / 3600;
        total = total % 3600;
        int mint = total / 60;
        int sec = total % 60;
        // For 90061 seconds this gives day 1 and "01:01:01": the day number, the localized string
        // for key "2087", a space, then the zero-padded time.
        return string.Format("{0}{1} {2}:{3}:{4}", day, LocalizationSetting.Instance.GetString("2087"), hour.ToString().PadLeft(2,'0'), mint.ToString().PadLeft(2, '0'), sec.ToString().PadLeft(2, '0'));
    }

    public static string GetTimeLED_DayToHour(int total)
    {
        if (total < 0) total = 0;
        int day = total / 86400;
        // From one full day upward (86400 and above) only the day count is shown, so 172800 gives
        // "2" plus the key "2087" text. Shorter spans use hh:mm:ss.
        if (day > 0)
        {
            return string.Format("{0}{1}", day, LocalizationSetting.Instance.GetString("2087"));
        }
        else
        {
            total = total % 86400;
            int hour = total / 3600;
            total = total % 3600;
            int mint = total / 60;
            int sec = total % 60;
            return string.Format("{0}:{1}:{2}",  hour.ToString().PadLeft(2, '0'), mint.ToString().PadLeft(2, '0'), sec.ToString().PadLeft(2, '0'));
        }
    }



    //根据权重随机奖品 Index
    public static int GetRandomAwardByWeight(AwardConfig[] awards)
    {
        // Starts at 1 so Random.Range(0, totalWeight), whose int upper bound is exclusive, always
        // has at least the value 0 to return.
        int totalWeight = 1;

        foreach (AwardConfig config in awards)          //获得总权重
        {
            totalWeight += config.Weight;
        }
        List<KeyValuePair<int, int>> awardIndex = new List<KeyValuePair<int, int>>();

        for (int i = 0; i < awards.Length; i++)         //随机数 乘 权重值
        {
            // Each award's score is (weight + 1) times an independent roll. With weights {0, 2},
            // totalWeight is 3 and rolls are 0..2, so award 0 scores 0..2 and award 1 scores 0..6.
            var rd = (awards[i].Weight + 1) * Random.Range(0, totalWeight);
            awardIndex.Add(new KeyValuePair<int, int>(i, rd));
        }

        // Sorts descending by score. Ties have no guaranteed order because List.Sort is not
        // stable.
        awardIndex.Sort((kvp1, kvp2) => kvp2.Value - kvp1.Value);   // 乘积排序

        // An empty array leaves awardIndex empty, and this index access throws.
        return awardIndex[0].Key;   //取乘积最大 value   获得 Award Index
    }

    public static bool IsIphoneXSeries()
    {
        string deviceType = WJUtils.GetDeviceType();

        // Exact, case-sensitive comparison against a fixed list of device type names.
        return deviceType == "iPhoneX" || deviceType == "iPhoneXS" || deviceType == "iPhoneXSMax" || deviceType == "iPhoneXR" || deviceType == "iPhone11" || deviceType == "iPhone11Pro" || deviceType == "iPhone11ProMax";
    }

    public static ParticleSystem CreatParticle(string pName, Transform parent = null)
    {
        var particle = GameObject.Instantiate(Resources.Load<ParticleSystem>("Particles/" + pName), parent);
        // Destroy is scheduled for one main duration after spawning, so the returned object lives
        // only that long, even for a looping system.
        GameObject.Destroy(particle.gameObject, particle.main.duration);
        return particle;
    }

    /// <summary>
    /// Does nothing when the saved vibrate setting is off.
    /// </summary>
    public static void Vibrate(int intensity = 1) { if (GameData.GetVibrate()) { WJUtils.PlayUIImpactFeedback(intensity); } }
}
