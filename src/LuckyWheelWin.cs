/*
 * Runs the lucky wheel popup: players spend screws to buy wheel coins, then spend one coin per
 * spin. A spin starts a coroutine that scrolls three item slots downward through accelerate,
 * cruise, slow-down and creep phases. Each slot wraps to the top and rerolls a weighted random
 * item as it passes the bottom. When the slots stop, the slot resting in the prize window is
 * checked, the light and smoke effects play, and that WheelItem shows its reward in the view's
 * Reward panel. isMoving blocks a second spin until the coroutine finishes or the window is
 * closed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LuckyWheelView : WindowView
{
    public GameObject closeBt;
    public GameObject spinBt;
    public GameObject buy1Bt;
    public GameObject buy10Bt;
    
    public UILabel currentCoinLabel;
    public GameObject lightObj;
    public Transform[] items;
    public Transform rewardItem;

    public UITweener coinTw;
    public Animation wheelAnim;
    public Particle2D wheelSmoke;
    
    /// <summary>
    /// Cached on first request from the first child of rewardItem.
    /// </summary>
    private Reward reward;
    public Reward GetRewardWin()
    {
        if (reward != null)
            return reward;

        reward = rewardItem.GetChild(0).GetComponent<Reward>();
        return reward;
    }

    public override void Show()
    {
        base.Show();

        // A cached panel is hidden on each show, while on the first show the panel is only looked
        // up and cached.
        if(reward)
            reward.gameObject.SetActiveRecursively(false);
        else
            GetRewardWin();
    }
}

public class LuckyWheelWin : WindowBase
{
    /// <summary>
    /// Item_Gap is the vertical spacing between the three slots, and speeds are multiples of it per
    /// second.
    /// </summary>
    const float Max_Speed = 10f;
    const float Item_Gap = 60f;
    /// <summary>
    /// Phase lengths in seconds for accelerate, cruise (plus up to 1 s random) and decelerate.
    /// </summary>
    const float Start_Time = 0.5f;
    const float Mid_Time = 1.5f; 
    const float End_Time = 1.0f;
	
    internal LuckyWheelView gameView;
    internal WheelItem[] wheelItems;
    
    /// <summary>
    /// True while StartMove runs. OnSpin ignores clicks while it is set.
    /// </summary>
    private bool isMoving;
    private float curSpd;
    private Transform[] items;
    /// <summary>
    /// Slot chosen by GetRewardItem and read after the pause to show the prize.
    /// </summary>
    private int rewardItemIdx;
    
    public override void Show()
    {
        base.Show();

        // The array is created only once, but each show refetches the WheelItem components and
        // rerolls every slot.
        if (wheelItems == null)
        {
            wheelItems = new WheelItem[3];
        }

        for (int i = 0 ; i < 3 ; ++i)
        {
            wheelItems[i] = gameView.items[i].GetComponent<WheelItem>();
			SetItem(i);
        }
        
        ShowLight(false);
        SetItem();
        
        PlayerData playerData = Singleton<GameDataManager>.Instance.playerData;
        // Shows tutorial 1 on each opening until the player data marks it as seen.
        if (!playerData.hasTut[1])
        {
            Singleton<TutorialManager>.Instance.ShowTut(1);
        }
    }
    
    public void SetItem()
    {
        gameView.currentCoinLabel.text = "x" + Singleton<GameDataManager>.Instance.playerData.wheelCoin.ToString();
    }
    
    protected override void Register ()
    {
        base.Register ();
        gameView = (LuckyWheelView)view;
        UIEventListener.Get(gameView.closeBt).onClick += OnClose;
        UIEventListener.Get(gameView.spinBt).onClick += OnSpin;
        UIEventListener.Get(gameView.buy1Bt).onClick += Buy1;
        UIEventListener.Get(gameView.buy10Bt).onClick += Buy10;
    }
    
    void OnClose(GameObject go)
    {
        // Closing mid-spin stops the coroutine, so isMoving must be cleared here or the wheel
        // could never spin again. The spin animation and turning sound are stopped as well.
        Hide();
        StopAllCoroutines();
        isMoving = false;
        gameView.wheelAnim.Stop();
        Singleton<AudioManager>.Instance.StopTurn();
    }
    
    void Buy1(GameObject go)
    {
        PlayerData playerData = Singleton<GameDataManager>.Instance.playerData;
        // One wheel coin costs 1000 screws, and Buy10 sells ten for 9000. The label refreshes in
        // both the purchase and the toast branch.
        if (Singleton<GameDataManager>.Instance.CoinNum >= 1000)
        {
					
					Platform.FlurryLogEventMap ("other", "luckywheel_Buy", "1");

            gameView.coinTw.ResetToBeginning();
            gameView.coinTw.PlayForward();
            playerData.wheelCoin += 1;
            Singleton<GameDataManager>.Instance.CoinNum -= 1000;
            Singleton<AudioManager>.Instance.LuckyBuy();
        }
        else
        {
            Platform.ToastShort("NO ENOUGH SCREWS");
        }
        
        SetItem();
    }
    
    void Buy10(GameObject go)
    {
        PlayerData playerData = Singleton<GameDataManager>.Instance.playerData;
        if (Singleton<GameDataManager>.Instance.CoinNum >= 9000)
        {
            
						Platform.FlurryLogEventMap ("other", "luckywheel_Buy", "10");
				
            playerData.wheelCoin += 10;
            gameView.coinTw.ResetToBeginning();
            gameView.coinTw.PlayForward();
            Singleton<GameDataManager>.Instance.CoinNum -= 9000;
            Singleton<AudioManager>.Instance.LuckyBuy();
        }
        else
        {
            Platform.ToastShort("NO ENOUGH SCREWS");
        }
        
        SetItem();
    }
    
    void OnSpin(GameObject go)
    {
        // The coin tween plays on every click, even when the checks below reject the spin.
        gameView.coinTw.ResetToBeginning();
        gameView.coinTw.PlayForward();
		
        if (isMoving)
            return;
        
        // The coin is spent and counted before the spin starts, so closing mid-spin does not
        // refund it.
        if (Singleton<GameDataManager>.Instance.playerData.wheelCoin <= 0)
            return;
        
        Platform.FlurryLogEventMap ("other", "luckywheel_Play", "1");
				
        Singleton<AudioManager>.Instance.LuckySpin();
        Singleton<AudioManager>.Instance.LuckyTurn();
        Singleton<GameDataManager>.Instance.playerData.wheelCoin -= 1;
        SetItem();
        
        // mission
        Singleton<GameDataManager>.Instance.CheckQuest(QuestType.TimesOfLuckyWheel, 1);
        
        Singleton<GameDataManager>.Instance.playerData.luckWheelTimes ++;
        StartCoroutine(StartMove());
    }
    
    IEnumerator StartMove()
    {
        AnimationState animState = gameView.wheelAnim[gameView.wheelAnim.clip.name];
        gameView.wheelAnim.Play();
        float animSpeed = 1.0f;
        animState.speed = animSpeed;
        ShowLight(false);
        
        float startTime = Time.time;
        isMoving = true;
        items = gameView.items;
        // Phase 1 raises the speed linearly from 1 to Max_Speed over Start_Time. Halfway through,
        // temp is 0.5 and curSpd is 5.5.
        float endTime = Time.time + Start_Time;
        while (Time.time <= endTime)
        {
            float temp = 1 - (endTime - Time.time) / Start_Time;
            curSpd = Mathf.Lerp(1, Max_Speed, temp);
						
            Move();
            yield return null;
        }
        
        curSpd = Max_Speed;
        // Phase 2 holds top speed for Mid_Time plus a random 0 to 1 s, which varies where the
        // wheel lands.
        endTime = Time.time + Mid_Time + Random.Range(0f, 1.0f);
        while (Time.time <= endTime)
        {
            Move();
            yield return null;
        }
        
        endTime = Time.time + End_Time;
        while (Time.time <= endTime)
        {
            float temp = 1 - (endTime - Time.time) / End_Time;
            // Phase 3 lowers the speed linearly from Max_Speed to 1.2 over End_Time.
            curSpd = Mathf.Lerp(Max_Speed, 1.2f, temp);
						
            Move();
            yield return null;
        }
        
        Singleton<AudioManager>.Instance.StopTurn();
        
        // In the creep phase the wheel keeps moving until stepCount slot wraps have happened. If
        // the highest slot is above -18, one wrap is enough, otherwise two. Each frame curSpd
        // drops by 0.3 per second and the animation speed by 0.5 per second, never below 0.2.
        int stepCount = 2;
        if (GetFirstItem() > -18f)
        {
            stepCount = 1;
        }
        
        for (int i = 0 ; i < stepCount ; )
        {
            animSpeed -= Time.deltaTime * 0.5f;
            animState.speed = Mathf.Max(0.2f, animSpeed);
            curSpd -= Time.deltaTime * 0.3f;
            if (Move())
            {
                ++i;
            }
            yield return null;
        }
        
        gameView.wheelAnim.Stop();
        gameView.wheelSmoke.enabled = true;
        // A found prize earns the light and a 2 s pause, otherwise the pause is 0.5 s.
        bool hasItem = GetRewardItem();
        if (hasItem)
        {
            ShowLight(true);
            yield return Yielder.GetWaitForSeconds(2f);
        }
        else
        {
            yield return Yielder.GetWaitForSeconds(0.5f);
        }
          
        gameView.wheelSmoke.enabled = false;
        // The stored slot presents its reward in the view's panel. The coin label is refreshed and
        // the spin lock released last.
        wheelItems[rewardItemIdx].ShowItem(gameView.GetRewardWin());
        SetItem();
        
        isMoving = false;
    }
    
    void ShowLight(bool vis)
    {
        // When turning on, the tween is played forward and then reset to its start.
        if (vis)
        {
            UITweener tw = gameView.lightObj.GetComponent<UITweener>();
            tw.PlayForward();
            tw.ResetToBeginning();
        }
        gameView.lightObj.active = vis;
    }
    
    /// <summary>
    /// Returns the highest local y among the three slots. The start value of -2000 lies below the
    /// range that Move keeps the slots in.
    /// </summary>
    float GetFirstItem()
    {
        float y = -2000;
        for (int i = 0 ; i < 3 ; ++i)
        {
            if (items[i].localPosition.y > y)
            {
                y = items[i].localPosition.y;
            }
        }
        return y;
    }
    
    /// <summary>
    /// The prize slot is the first whose y lies strictly between -90 (-Item_Gap - 30) and -30
    /// (-Item_Gap / 2). For example, y = -50 qualifies and y = -100 does not. When no slot
    /// qualifies, false is returned and rewardItemIdx keeps its previous value.
    /// </summary>
    bool GetRewardItem()
    {
    	for (int i = 0 ; i < 3 ; ++i)
        {
            float y = items[i].localPosition.y;
                if (y > -Item_Gap - 30f)
            {
                if (items[i].localPosition.y < -Item_Gap / 2)
                {
                
					rewardItemIdx = i;
                    return wheelItems[i].GetItem();
                }
            }
        }
        
        return false;
    }
    
    /// <summary>
    /// Moves all slots down by deltaTime × Item_Gap × curSpd, about 10 units per frame at 60 fps
    /// and speed 10. A slot at or below -180 (three gaps) is shifted up by 180 and rerolled. The
    /// result is true if any slot wrapped this frame, and the creep phase counts these.
    /// </summary>
    bool Move()
    { 	
        float dlt = Time.deltaTime * (-Item_Gap) * curSpd;
        bool res = false;
		
        for (int i = 0 ; i < 3 ; ++i)
        {
            Vector3 pos = items[i].localPosition;
            pos.y += dlt;
            if (pos.y <= -3 * Item_Gap)
            {
                pos.y += 3 * Item_Gap;
                SetItem(i);
                res = true;
            }
            items[i].localPosition = pos;
        }
        
        return res;
    }
    
    /// <summary>
    /// Makes a weighted draw over the wheel entries the player has not yet collected, with
    /// hasGetWheelItem indexed in parallel with the table. Weights are divided by their sum and
    /// added up until the total exceeds a random value between 0 and 1. Example: weights 2, 3, 5
    /// with nothing collected sum to 10, and rd = 0.4 passes 0.2 then 0.5, so entry 1 is chosen.
    /// Both loops skip collected entries, so those can never be drawn.
    /// </summary>
    void SetItem(int idx)
    {
        float rd = Random.value;
        
        LuckyWheelData[] lwData = CSVData.instance.luckyWheelData;
        int idLen = lwData.Length;
        
        bool[] hasGetWheelItem = Singleton<GameDataManager>.Instance.playerData.HasGetWheelItem;
        
        float sumWt = 0;
        for (int i = 0, ilen = idLen; i < ilen; ++i)
        {
            if (!hasGetWheelItem[i])
            {
                sumWt += lwData[i].weight;
            }
        }
        
        float curWt = 0;
        for (int i = 0, ilen = idLen; i < ilen; ++i)
        {
            if (!hasGetWheelItem[i])
            {
                curWt += lwData[i].weight / sumWt;
                if (curWt > rd)
                {
                    wheelItems[idx].Init(i);
                    break;
                }
            }
        }
    }
}
