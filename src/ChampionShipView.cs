/*
 * Holds the cup bracket widgets; team slots and score labels share one index, so HideIdx blanks a
 * whole bracket position at once.
 */
using UnityEngine;

public class ChampionShipView : WindowView
{
    public CupTeam[] teams;
    public UISprite[] lineSprites;
    public UILabel[] scoresLable;

    public UILabel title;

    public GameObject backBt;
    public GameObject nextBt;
    public GameObject resetBt;

    public ChampionReward reward;
    public ChampionReset reset;
    
    public void HideIdx(int idx)
    {
        teams[idx].Hide();
        scoresLable[idx].enabled = false;
    }

    public override void Show()
    {
        base.Show();
        
        // Each opening of the window starts with the reward and reset panels closed.
        reward.gameObject.SetActiveRecursively(false);
        reset.gameObject.SetActiveRecursively(false);

        // The next button caption is set on every Show, while the back and reset captions are set
        // once in Start.
        nextBt.GetComponentInChildren<UILabel>().text = "下一步";
    }

    void Start()
    {
        Debug.Log("!! ChampionShipView Start ================" + title.text);
        backBt.GetComponentInChildren<UILabel>().text = "返回";
        resetBt.GetComponentInChildren<UILabel>().text = "重置";
    }

}
