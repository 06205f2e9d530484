// Stand-in for the publisher's native platform SDK: ads (no ad network here), Flurry analytics
// as log lines, the daily bonus service kept in PlayerPrefs, the store's billing (it answers
// unpaid), toasts, more games, the server clock (this machine's), and the fake loading screen
// shown for the first second after launch.
using System;
using UnityEngine;

public static class Platform
{
    const float FakeLoadingSeconds = 1f;
    const string BonusDaysKey = "Platform.BonusDays", BonusDateKey = "Platform.BonusDate";

    static bool fakeLoadingHidden;
    static bool fullScreenSmallShowing;

    // ---- fake loading screen
    public static float GetTimeLeft()
    {
        return fakeLoadingHidden ? 0 : Mathf.Max(0, FakeLoadingSeconds - Time.unscaledTime);
    }

    public static void HideFakeLoading()
    {
        fakeLoadingHidden = true;
        Debug.Log("Platform: fake loading hidden");
    }

    // ---- ads
    public static bool IsUnityAdsReady() { return false; }

    public static void ShowFullScreenSmall()
    {
        fullScreenSmallShowing = true;
        Debug.Log("Platform: full screen ad shown");
    }

    public static void HideFullScreenSmall()
    {
        fullScreenSmallShowing = false;
        Debug.Log("Platform: full screen ad hidden");
    }

    public static bool IsFullScreenSmallShowing() { return fullScreenSmallShowing; }

    public static void HideFeatureView() { Debug.Log("Platform: feature view hidden"); }

    // ---- analytics
    public static void FlurryLogEventMap(string category, string key, string value)
    {
        Debug.Log("Platform: Flurry event " + category + " " + key + "=" + value);
    }

    // ---- daily bonus: days claimed so far, and the date of the last claim
    static string Today() { return DateTime.Now.ToString("yyyy-MM-dd"); }

    /// <summary>Days claimed so far while today's bonus is open; -1 once today's is claimed.</summary>
    public static int GetBonusCount()
    {
        if (PlayerPrefs.GetString(BonusDateKey) == Today()) return -1;
        return PlayerPrefs.GetInt(BonusDaysKey);
    }

    /// <summary>Index of the last claimed day.</summary>
    public static int GetBonusAlreadyGot() { return PlayerPrefs.GetInt(BonusDaysKey) - 1; }

    /// <summary>Claims today's bonus; a second claim the same day does nothing.</summary>
    public static void SetBonusCount()
    {
        if (PlayerPrefs.GetString(BonusDateKey) == Today()) return;
        PlayerPrefs.SetInt(BonusDaysKey, PlayerPrefs.GetInt(BonusDaysKey) + 1);
        PlayerPrefs.SetString(BonusDateKey, Today());
        Debug.Log("Platform: daily bonus day " + PlayerPrefs.GetInt(BonusDaysKey) + " claimed");
    }

    // ---- billing: no store here, so every purchase answers unpaid
    /// <summary>Only a test sets this, to try the paid path.</summary>
    public static bool purchaseApproved;

    public static bool Pay(string item)
    {
        Debug.Log("Platform: purchase " + item + (purchaseApproved ? " paid" : " not paid"));
        return purchaseApproved;
    }

    // ---- the rest
    public static void ShowMoreGames() { Debug.Log("Platform: more games"); }

    /// <summary>This machine's clock in seconds since 1970, standing in for the server's.</summary>
    public static long GetServerTime()
    {
        return (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
    }

    public static void ToastShort(string text) { Debug.Log("Platform: toast " + text); }
}
