/*
 * Lucky-wheel variant where every third finished ad grants one wheel coin, shows a reward dialog
 * using the main atlas and refreshes the wheel. The remaining count is shown as "N LEFT", and
 * calls are ignored while the object is inactive.
 */
using UnityEngine;

public class VideoAdBtnOfSpin : VideoAdBtn {
    private LuckyWheelWin _luckyWheelWin;
    /// <summary>
    /// Counts down from 3 and goes back to 3 after each grant. It is held only in this instance, so
    /// a new instance starts at 3.
    /// </summary>
    private int _needWatchAdsCnt = 3;

    protected override void Start()
    {
        rewardType = GlobalDefine.VideoAdsRewardType.Spin;

        base.Start();

        VideoAdsManager.Instance.RegisterBtn(this);
        UpdateUi();
        _luckyWheelWin = NGUITools.FindInParents<LuckyWheelWin>(gameObject);
    }

    public override void UpdateUi()
    {
        Debug.Log("!! VideoAdBtnOfResult UpdateUi =================");
        if (!gameObject.active)
        {
            return;
        }
        base.UpdateUi();

        // Replaces the base reward number with the countdown and hides the reward icon.
        rewardNumLabel.text = _needWatchAdsCnt + " LEFT";
        rewardSprite.enabled = false;
    }

    public override void OnWatchVideoAdsFinished()
    {
        if (!gameObject.active)
        {
            return;
        }
        base.OnWatchVideoAdsFinished();

        _needWatchAdsCnt--;
        // The count goes 3, 2, 1, 0: the third finish grants the coin and resets to 3, so the
        // label shows "3 LEFT" again.
        if (_needWatchAdsCnt <= 0)
        {
            _needWatchAdsCnt = 3;
            VideoAdsManager.Instance.RewardDlg.ShowReward(false, "yingbi", "x1", true);
            Singleton<GameDataManager>.Instance.playerData.wheelCoin ++;
           
            if(_luckyWheelWin) {
                 _luckyWheelWin.SetItem();
            }else{
                Debug.LogError("LuckyWheelWin is null.");
            }
        }

        rewardNumLabel.text = _needWatchAdsCnt + " LEFT";
    }
}
