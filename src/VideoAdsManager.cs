/*
 * Grants rewards for watched video ads and keeps the ad buttons in step with the daily watch count
 * stored in game settings. A lazy singleton finds or creates the one instance, and that instance
 * survives scene loads. Start resets the count once more than a day has passed since the last
 * watch. Registered buttons are refreshed on every reward, reset or readiness change.
 * WatchVideoAds resolves the reward type and calls OnWatchVideoAdsFinished, which grants coins or
 * gems, shows the dialog, stamps the time and raises the count.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class VideoAdsManager : MonoBehaviour
{
    public VideoReward reward;
    public VideoReward RewardDlg
    {
        get
        { 
            // The dialog is looked up under UIRoot at VideoAds/VideoReward on first use, then
            // cached in reward.
            if (reward == null)
            {
                Transform tempParent = (FindObjectOfType(typeof(UIRoot)) as UIRoot).transform.Find("VideoAds/VideoReward");
                reward = tempParent.GetComponent<VideoReward>();

                Debug.LogError("RewardDlg is null: " + (reward == null));
            }
          
            return reward; 
        }
    }

    private static object _lock = new object();

    /// <summary>
    /// Once set at quit, Instance returns null, so no new manager object is made during shutdown.
    /// </summary>
    private static bool applicationIsQuitting = false;

    private static VideoAdsManager _instance;

    private readonly string CoinSpriteName = "luoshi";
    private readonly string GemSpriteName = "zhuanshi";
    private readonly string SpinSpriteName = "yingbi";

    private readonly string ExtraInfo = "Congratulations!";

    public List<VideoAdBtn> videoBtns;

    public void OnApplicationQuit()
    {
        VideoAdsManager.applicationIsQuitting = true;
    }

    public static VideoAdsManager Instance
    {
        get
        {
            if (applicationIsQuitting)
            {
                Debug.LogError("AppIsQuiting");
                return null;
            }

            lock (_lock)
            {
                if (_instance == null)
                {
                    // An instance already in the scene is preferred; only if none exists is a new
                    // object created to hold one.
                    _instance = (VideoAdsManager)FindObjectOfType(typeof(VideoAdsManager));

                    if (_instance == null)
                    {
                        GameObject singleton = new GameObject();
                        singleton.name = "VideoAdsManager";

                        _instance = (VideoAdsManager)singleton.AddComponent(typeof(VideoAdsManager));
                    }
                }
            }

            return _instance;
        }
    }

    void Awake()
    {
        // A second copy destroys itself at once, so the first instance stays the only one across
        // scene loads.
        if (_instance != null && _instance != this)
        {
            DestroyImmediate(gameObject);
            return;
        }
        else
        {
            _instance = this;
        }

        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        CheckNewDay();
    }

    void CheckNewDay()
    {
        TimeSpan timeSpan;
        try
        {
            // Parses the stored time with the current culture, which matches the "G" format
            // written in OnWatchVideoAdsFinished.
            timeSpan = DateTime.Now - DateTime.Parse(Singleton<GameDataManager>.Instance.gameSetting.lastWatchVideoAdsTime);
        }
        catch (Exception e)
        {
            // An unparsable or missing time counts as the longest gap, so the count is reset.
            timeSpan = TimeSpan.MaxValue;

            Debug.LogError(e);
        }

        Debug.LogError("Diff days: " + timeSpan.TotalDays);
        // A gap of more than a full day is needed: 30 hours resets the count, while 20 hours does
        // not, even across midnight.
        if (timeSpan.TotalDays > 1)
        {
            Singleton<GameDataManager>.Instance.gameSetting.watchVideoCntToday = 0;

            Debug.LogError("watchVideoCntToday: " + Singleton<GameDataManager>.Instance.gameSetting.watchVideoCntToday);

            RefreshBtns();
        }
    }

    void RefreshBtns()
    {
        Debug.Log("!! VideoAdsManager RefreshBtns =================");
        // Nothing has been registered yet, so there is nothing to refresh.
        if (videoBtns == null)
            return;

        for(int i = 0; i < videoBtns.Count; i++)
        {
            videoBtns[i].UpdateUi();
        }
    }

    public void RegisterBtn(VideoAdBtn btn)
    {
        if(videoBtns == null)
        {
            videoBtns = new List<VideoAdBtn>();
        }
        // Registering the same button twice keeps one entry.
        if (!videoBtns.Contains(btn))
        {
            videoBtns.Add(btn);
        }
    }

    public void UnregisterBtn(VideoAdBtn btn)
    {
        if (videoBtns == null)
            return;

        if (videoBtns.Contains(btn))
        {
            videoBtns.Remove(btn);
        }
    }

    /// <summary>
    /// 获取Btn图标
    /// </summary>
    /// <returns>The sprite name.</returns>
    public string GetSpriteName(GlobalDefine.VideoAdsRewardType type, bool isInCoinShop = false)
    {
        if (isInCoinShop)
        {
            return GetSpriteNameByType(GlobalDefine.VideoAdsRewardType.Coin);
        }
        else if(type == GlobalDefine.VideoAdsRewardType.Coin || type == GlobalDefine.VideoAdsRewardType.Gem)
        {
            // A count below 1E8 gives the Gem sprite for both Coin and Gem, and the Coin sprite
            // only appears at 1E8 or more. GetRewardNum and WatchVideoAds use the same test, so
            // the sprite, the amount and the reward stay matched.
            return (Singleton<GameDataManager>.Instance.gameSetting.watchVideoCntToday < 1E8) ? GetSpriteNameByType(GlobalDefine.VideoAdsRewardType.Gem) : GetSpriteNameByType(GlobalDefine.VideoAdsRewardType.Coin);
        }
        else
        {
            return GetSpriteNameByType(type);
        }
    }

    /// <summary>
    /// 获取Btn Rewards
    /// </summary>
    /// <returns>The reward num.</returns>
    public int GetRewardNum(GlobalDefine.VideoAdsRewardType type, bool isInCoinShop = false)
    {
        Debug.Log("!! VideoAdsManager GetRewardNum ==============");

        if (isInCoinShop)
        {
            // Equals the 200 coins granted when the request resolves to Coin.
            return 200;
        }

        switch (type)
        {
            case GlobalDefine.VideoAdsRewardType.Coin:
            case GlobalDefine.VideoAdsRewardType.Gem:
                // 2 and 200 match the Gem and Coin amounts granted in OnWatchVideoAdsFinished.
                return (Singleton<GameDataManager>.Instance.gameSetting.watchVideoCntToday < 1E8) ? 2 : 200;
            case GlobalDefine.VideoAdsRewardType.Spin:
                // Spin and Double amounts are only shown; OnWatchVideoAdsFinished adds no currency
                // for them.
                return 1;
            case GlobalDefine.VideoAdsRewardType.Double:
                return 2;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Raises the video ads ready event.
    /// </summary>
    public void OnVideoAdsReady()
    {
        Debug.Log("!! VideoAdsManager OnVideoAdsReady =================");
        for (int i = 0; i < videoBtns.Count; i++)
        {
            videoBtns[i].UpdateUi();
        }
    }

    /// <summary>
    /// 判断Unity广告是否已经准备好可以播出
    /// </summary>
    public bool IsVideoAdsReady()
    {
        // Readiness is decided entirely by the platform layer.
        return Platform.IsUnityAdsReady();
    }

    /// <summary>
    /// 播放广告
    /// </summary>
    public void WatchVideoAds(GlobalDefine.VideoAdsRewardType type, bool isInCoinShop = false)
    {
        if (isInCoinShop)
        {
            type = GlobalDefine.VideoAdsRewardType.Coin;
        }
        else if(type == GlobalDefine.VideoAdsRewardType.Coin || type == GlobalDefine.VideoAdsRewardType.Gem)
        {
            type = (Singleton<GameDataManager>.Instance.gameSetting.watchVideoCntToday < 1E8) ? GlobalDefine.VideoAdsRewardType.Gem : GlobalDefine.VideoAdsRewardType.Coin;
        }

        // The reward is granted at once, within this same call.
        OnWatchVideoAdsFinished(type);
    }

    /// <summary>
    /// 播放完成广告
    /// </summary>
    private void OnWatchVideoAdsFinished(GlobalDefine.VideoAdsRewardType type)
    {
        int rewardNumNow = 0;

        switch (type)
        {
            case GlobalDefine.VideoAdsRewardType.Coin:
                rewardNumNow = 200;
                // Coins go up by 200, the same figure GetRewardNum shows for Coin and the coin
                // shop.
                Singleton<GameDataManager>.Instance.CoinNum += rewardNumNow;
            break;
            case GlobalDefine.VideoAdsRewardType.Gem:
                rewardNumNow = 2;
                Singleton<GameDataManager>.Instance.GemNum += rewardNumNow;
            break;
            case GlobalDefine.VideoAdsRewardType.Spin:
                break;
            default:
                rewardNumNow = 0;
            break;
        }

        // Spin, Double and other types leave the amount at 0, so no dialog appears.
        if(rewardNumNow > 0)
        {
            RewardDlg.ShowReward(false, GetSpriteNameByType(type), "+" + rewardNumNow);
        }

        Debug.LogError("RewardNum: " + rewardNumNow);

        // Stored in "G" format so CheckNewDay can parse it back; every type, Spin included, raises
        // the count.
        Singleton<GameDataManager>.Instance.gameSetting.lastWatchVideoAdsTime = DateTime.Now.ToString("G");
        Singleton<GameDataManager>.Instance.gameSetting.watchVideoCntToday++;
        RefreshBtns();

        // Only buttons whose type matches the resolved type get the callback, so a Coin request
        // that resolved to Gem notifies Gem buttons.
        for (int i = 0; i < videoBtns.Count; i++)
        {
            if (videoBtns[i].rewardType == type)
                videoBtns[i].OnWatchVideoAdsFinished();
        }
    }

    private string GetSpriteNameByType(GlobalDefine.VideoAdsRewardType type)
    {
        switch (type)
        {
            case GlobalDefine.VideoAdsRewardType.Coin:
                return CoinSpriteName;
            case GlobalDefine.VideoAdsRewardType.Gem:
                return GemSpriteName;
            case GlobalDefine.VideoAdsRewardType.Spin:
                return SpinSpriteName;
            case GlobalDefine.VideoAdsRewardType.Double:
                // Double shares the coin sprite; types not listed give null.
                return CoinSpriteName;
        }
        return null;
    }
}
