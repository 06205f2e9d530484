/*
 * Result-screen variant that fixes the reward type to Double. When the ad finishes, it shows the
 * doubled reward, adds the result's Reward to the coins, and then hides and unregisters itself.
 */
using UnityEngine;

public class VideoAdBtnOfResult : VideoAdBtn {
    private ResultWin _resultWin;
    public UILabel addLabel;

    protected override void Start()
    {
        Debug.Log("!! VideoAdBtnOfResult Start =================");
        // Set before base.Start, so the first UpdateUi already uses Double.
        rewardType = GlobalDefine.VideoAdsRewardType.Double;

        base.Start();

        _resultWin = NGUITools.FindInParents<ResultWin>(gameObject);
        VideoAdsManager.Instance.RegisterBtn(this);
        UpdateUi();
        addLabel.text="x";
    }

    public override void OnWatchVideoAdsFinished()
    {
        base.OnWatchVideoAdsFinished();
        // The dialog shows Reward times two while the coin total gains Reward once here; for
        // example, Reward 50 shows "+100" and adds 50.
        VideoAdsManager.Instance.RewardDlg.ShowReward(false, rewardSprite.spriteName, "+"+_resultWin.Reward*2);
        Singleton<GameDataManager>.Instance.CoinNum += _resultWin.Reward;
        // Hides itself and leaves the manager so the doubling can be claimed only once per result
        // screen.
        gameObject.SetActiveRecursively(false);
        VideoAdsManager.Instance.UnregisterBtn(this);
    }
}
