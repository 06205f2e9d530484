/*
 * Shows a seven-day login bonus cycle: Show reads the day count from Platform, lays out the items
 * and places the claim button over today's item. Claim shows the reward popup, records the claim
 * and calls Show again to refresh.
 */
using UnityEngine;

public class DailyBonusWin : WindowBase
{
    internal DailyBonusView gameView;

    int currentDay;

    protected override void Register()
    {
        base.Register();

        gameView = (DailyBonusView)view;
        UIEventListener.Get(gameView.closeBt).onClick += OnClose;

        UIEventListener.Get(gameView.claimBt).onClick += Claim;
    }

    public override void Show()
    {
        base.Show();
        int day=  Platform.GetBonusCount();
        // A negative count hides the claim button and draws the items from the already-claimed
        // count; otherwise the button sits at x = 95 * (day % 7), e.g. day 9 gives x 190.
        if (day < 0)
        {
            int alreadyGet = Platform.GetBonusAlreadyGot();

            SetContent(alreadyGet+1, false);
            gameView.claimBt.SetActiveRecursively(false);
        }
        else
        {
            SetContent(day, true);
            gameView.claimBt.SetActiveRecursively(true);
            currentDay = day % 7;
            gameView.claimBt.transform.localPosition = new Vector3(95 * currentDay, -135, 0);
        }
    }

    void SetContent(int day, bool canGet)
    {
        // Items before day % 7 are drawn as claimed, 95 units apart; the last argument is true
        // only in the first seven days.
        int alreadyGot = day % 7;
        for (int i = 0, count = gameView.dailyItems.Length; i < count; i++)
        {
            bool isActive = i < alreadyGot;

            gameView.dailyItems[i].transform.localPosition = new Vector3(95 * i, 0, 0);
            gameView.dailyItems[i].SetState(i + 1, isActive, day < 7);
        }
    }

	void OnClose (GameObject go) 
    {
        Hide();
    }

    void Claim(GameObject go)
    {
        Singleton<AudioManager>.Instance.Reward();

        DailyItem item= gameView.dailyItems[currentDay];
        item.Claim();

        //领取奖励弹窗
        string type = "yingbi";
        string type2 = "";
        // The popup uses whichever item sprite is enabled, or the first when only one exists, and
        // renames two sprite names.
        if (item.uiSprite.Length==1 ||  item.uiSprite[0].enabled)
            type2 = item.uiSprite[0].spriteName;
        else
            type2 = item.uiSprite[1].spriteName;

        if (type2 == "luoshi")
            type2 = "jinbi01";
        else if (type2 == "zhuanshi")
            type2 = "zhuanshi01";

        gameView.GetRewardWin().ShowTwoReward(type, item.itemNum[0].text, type2, item.itemNum[1].text);
        Platform.SetBonusCount();
        Show();
    }
}
