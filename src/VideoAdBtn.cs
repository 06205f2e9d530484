/*
 * Reward-video button that registers with VideoAdsManager. It repaints its sprites, reward and
 * label colors based on whether an ad is ready and whether a parent shop shows the coin tab. On
 * click it enforces a daily claim count kept in PlayerPrefs. It then either passes the watch to a
 * native Android bridge or counts the claim and starts the ad directly. Subclasses override Start,
 * UpdateUi and OnWatchVideoAdsFinished.
 */
using UnityEngine;
using System;

public class VideoAdBtn : MonoBehaviour {
    /// <summary>
    /// Label tints: gray while no ad is ready, green once one is.
    /// </summary>
    private readonly Color Gray = new Color(0xAA / 255.0f, 0xAA / 255.0f, 0xAA / 255.0f);
    private readonly Color Green = new Color(0xA2 / 255.0f, 0xFF / 255.0f, 0x5C / 255.0f);
    public UISprite bgSprite;
    public UISprite videoSprite;
    public UISprite rewardSprite;
    public UILabel rewardNumLabel;
    public GlobalDefine.VideoAdsRewardType rewardType;

    private ShopWin _shopWin;
    private bool _isShowingCoinTab = true;

	#region 监听消息
    protected virtual void Start()
    {

        Debug.Log("!! VideoAdBtn Start ===================");
        // Null when the button is not inside a ShopWin; UpdateUi then uses the non-coin reward
        // values.
        _shopWin = NGUITools.FindInParents<ShopWin>(gameObject);
        VideoAdsManager.Instance.RegisterBtn(this);
        UpdateUi();
    }

    private void OnDestroy() {
        VideoAdsManager vaMgr = VideoAdsManager.Instance;
        // Skips unregistering when the manager is already gone or destroyed.
        if(vaMgr) {
            vaMgr.UnregisterBtn(this);
        }
    }

    void OnEnable() {
        Debug.Log("!! VideoAdBtn OnEnable ============");
        UpdateUi();
    }

    void Update() {
        // Polls the shop tab every frame and repaints only when it changes.
        bool isCoinTab = _shopWin && _shopWin.IsShowingCoinTab();
        if (_isShowingCoinTab != isCoinTab)
        {
            _isShowingCoinTab = isCoinTab;
            UpdateUi();
        }
    }
    #endregion


    public virtual void UpdateUi()
    {   
        bool adsReady = VideoAdsManager.Instance.IsVideoAdsReady();
        bgSprite.spriteName = !adsReady ? "GuangGao_04" : "GuangGao_02";
        videoSprite.spriteName = !adsReady ? "GuangGao_03" : "GuangGao_01";

        if (_shopWin == null) {
            rewardSprite.spriteName = VideoAdsManager.Instance.GetSpriteName(rewardType, false);
            rewardNumLabel.text = VideoAdsManager.Instance.GetRewardNum(rewardType, false).ToString();
        } else if (_shopWin.IsShowingCoinTab()){
            rewardSprite.spriteName = VideoAdsManager.Instance.GetSpriteName(rewardType, true);
            rewardNumLabel.text = VideoAdsManager.Instance.GetRewardNum(rewardType, true).ToString();
        } else {
            rewardSprite.spriteName = VideoAdsManager.Instance.GetSpriteName(rewardType, false);
            rewardNumLabel.text = VideoAdsManager.Instance.GetRewardNum(rewardType, false).ToString();
        }

         Debug.Log("!! UpdateUi ========="+ rewardNumLabel.text);

        rewardSprite.MakePixelPerfect();
        GameTools.AdjustSprite(rewardSprite, 22);
        // Includes inactive child labels, so hidden labels get the same tint too.
        UILabel[] labels = GetComponentsInChildren<UILabel>(true);
        foreach (UILabel label in labels)
        {
            label.color = !adsReady ? Gray : Green;
        }
    }

    public virtual void OnWatchVideoAdsFinished()
    {

    }

    protected virtual void OnClick()
    {   

        Debug.Log("!! VideoAdBtn OnClick ============");

        // SetUpdateUI does not read the id argument.
        SetUpdateUI("11");

    }

    public void SetUpdateUI(string id) {
        UpdateUi();
        Debug.Log("!! SetUpdateUI this._shopWin != null ==="+(this._shopWin != null));
        bool isCoinTab = this._shopWin != null && this._shopWin.IsShowingCoinTab();

         // The key is year-month-day without zero padding, followed by the reward type name, so
         // counts are kept per day and per type.
         string str = DateTime.Now.Year + "-" + DateTime.Now.Month + "-" +DateTime.Now.Day;
            GlobalDefine.VideoAdsRewardType type = rewardType;

         if (isCoinTab) {
             type = GlobalDefine.VideoAdsRewardType.Coin;
             }else {
                 // Outside the coin tab, None and Gem become Gem while watchVideoCntToday is below
                 // 100000000, and Coin otherwise. Other types stay as they are.
                 if (type == GlobalDefine.VideoAdsRewardType.None || type == GlobalDefine.VideoAdsRewardType.Gem) {
                     //新增免广告次数
                     if (Singleton<GameDataManager>.Instance.gameSetting.watchVideoCntToday < 100000000) {
                         type = GlobalDefine.VideoAdsRewardType.Gem;
                     }else{
                         type = GlobalDefine.VideoAdsRewardType.Coin;
                     }
                 }
             }

             str = str + type.ToString();

             int curCount = 0;
             if (PlayerPrefs.HasKey(str)) {
                 curCount = PlayerPrefs.GetInt(str);
             }
             // The claim is refused once the stored count reaches 10. The toast says the daily
             // claim limit has been reached.
             if(curCount >= 10) {
				 toastText("每天只能领取十次，请明天再来!!");
                 return;
             }

		// When the native flag is nonzero, this object's name, SetWatchVideoAds and the coin-tab
		// flag as text are handed to the native side. Counting is then left to SetWatchVideoAds.
		bool isSixSense = new AndroidJavaClass("org.roid.sharp.ILBridge").CallStatic<int>("getMediaFlag") != 0;
		if (isSixSense) {
			new AndroidJavaClass("org.roid.m4399.media.VideoLoader").SetStatic("rewardObject", this.name+"");
			new AndroidJavaClass("org.roid.m4399.media.VideoLoader").SetStatic("rewardFunction", "SetWatchVideoAds");
			new AndroidJavaClass("org.roid.m4399.media.VideoLoader").SetStatic("rewardId", isCoinTab.ToString()+"");
			new AndroidJavaClass("org.roid.sharp.ILBridge").CallStatic("mediaLoadConfirmVideo");
		} else {
			// The pre-increment stores the new count (for example, 3 becomes 4) before the ad
			// starts.
			PlayerPrefs.SetInt(str, ++curCount);
			VideoAdsManager.Instance.WatchVideoAds(type, isCoinTab);
		}
    }

    /// <summary>
    /// Repeats SetUpdateUI's type choice and daily count using the text flag. bool.Parse accepts
    /// "True" or "False" in any case and throws on anything else. The limit of 10 is checked
    /// earlier, in SetUpdateUI.
    /// </summary>
    public void SetWatchVideoAds(string isad) {
	GlobalDefine.VideoAdsRewardType type = rewardType;
	bool isCoinTab = bool.Parse(isad);
	if (isCoinTab) {
	    type = GlobalDefine.VideoAdsRewardType.Coin;
	}else {
	    if (type == GlobalDefine.VideoAdsRewardType.None || type == GlobalDefine.VideoAdsRewardType.Gem) {
		//新增免广告次数
		if (Singleton<GameDataManager>.Instance.gameSetting.watchVideoCntToday < 100000000) {
		    type = GlobalDefine.VideoAdsRewardType.Gem;
		}else{
		    type = GlobalDefine.VideoAdsRewardType.Coin;
		}
	    }
	}

	// Builds the same key form as SetUpdateUI, with the type appended directly.
	string str = DateTime.Now.Year + "-" + DateTime.Now.Month + "-" +
	    DateTime.Now.Day + type;

	int curCount = 0;
	if (PlayerPrefs.HasKey(str)) {
	    curCount = PlayerPrefs.GetInt(str);
	}
	PlayerPrefs.SetInt(str, ++curCount);
	VideoAdsManager.Instance.WatchVideoAds(type, isCoinTab);
    }

    /// <summary>
    /// Shows a short Android toast, creating the Java string and calling makeText inside
    /// runOnUiThread so the toast is made on the UI thread.
    /// </summary>
    private void toastText(object str) {
        AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaClass Toast = new AndroidJavaClass("android.widget.Toast");
        AndroidJavaObject context = activity.Call<AndroidJavaObject>("getApplicationContext");
        activity.Call("runOnUiThread", new AndroidJavaRunnable(() => {
            AndroidJavaObject javaString = new AndroidJavaObject("java.lang.String", str.ToString());
            Toast.CallStatic<AndroidJavaObject>("makeText", context, javaString, Toast.GetStatic<int>("LENGTH_SHORT")).Call("show");
        }));
    }
}
