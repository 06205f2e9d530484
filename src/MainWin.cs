/*
 * Drives the main menu. On show it loads and rotates the player car, and outside the tutorial it
 * may show a full-screen ad and then one popup, daily bonus first, otherwise sale. Static flags
 * keep the ad and daily bonus to one showing while their values last, since every instance shares
 * them. Red-dot indicators for achievements, the wheel and more games are recomputed on show, and
 * the first two again when a child popup returns. Buttons either switch to another full window
 * through UIManager or open a popup over this one.
 */
using UnityEngine;

public class MainWin : WindowBase
{
    internal MainWinView gameView;
    internal Animation anim;
        
    public override void Show()
    {
        base.Show();
        Singleton<UIScene>.Instance.LoadPlayerCar();
        Singleton<UIScene>.Instance.carRotation.StartRotation();

		if(!TutorialManager.isInTut)
		{
			// hasShowAd is set before the isFirst check, so when isFirst is true the ad is skipped
			// on this show and on every later show while the flag stays set.
			if(!hasShowAd)
			{
				hasShowAd = true;
				if(!isFirst)
				{
					Platform.ShowFullScreenSmall();
				}
				else
				{
					isFirst = false;
				}
			}		
			
	        // A bonus count other than -1 opens the daily bonus once. The sale popup is considered
	        // only when the bonus popup is not opened, and only if a sale is allowed and has not
	        // been shown today.
	        if (Platform.GetBonusCount() != -1 && !hasShowDailyBonus)
			{
				hasShowDailyBonus = true;
		    	Singleton<UIManager>.Instance.ShowPopWin(WindowName.DailyBonusWin, true);
			}
			
			else if (Singleton<GameDataManager>.Instance.CouldShowSale() && !Singleton<GameDataManager>.Instance.HaveShowSaleToday())
			{
			    Singleton<UIManager>.Instance.ShowPopWin(WindowName.SaleWin, true);
			}
		}
		
		// This class only ever hides the sale button and never shows it again, so it stays hidden
		// once sales are not allowed.
		if (!Singleton<GameDataManager>.Instance.CouldShowSale())
		{
		    gameView.saleBt.SetActiveRecursively(false);
		}
		
		ShowMoreGameDot();
        SetNewSprite();
    }
    
    void SetNewSprite()
    {
        // The cup indicator follows finished achievements, and the wheel indicator shows while the
        // player holds at least one wheel coin.
        bool v = AchievementItem.IsAchievementFinished();
        gameView.cupNewSprite.enabled = v;
        gameView.cupNewLightSprite.enabled = v;
        v = Singleton<GameDataManager>.Instance.playerData.wheelCoin > 0;
        gameView.wheelNewSprite.enabled = v;
        gameView.wheelNewLightSprite.enabled = v;
    }
    
    public override void ChildWinBack(WindowBase child)
    {
        // Refreshes the indicators and sale button when a popup returns, so changes made there,
        // such as spent wheel coins, show without reopening the window.
        base.ChildWinBack(child);
        SetNewSprite();
        if (!Singleton<GameDataManager>.Instance.CouldShowSale())
        {
            gameView.saleBt.SetActiveRecursively(false);
        }
    }
    
    protected override void Register ()
    {
        gameView = (MainWinView)view;
        // The main mode buttons use UIButton onClick delegates with no arguments. The others use
        // UIEventListener callbacks that receive the clicked object.
        EventDelegate.Add(gameView.quickPlayBt.GetComponent<UIButton>().onClick, QuickPlay);
        EventDelegate.Add(gameView.storyMode.GetComponent<UIButton>().onClick, StoryMode);
        EventDelegate.Add(gameView.league.GetComponent<UIButton>().onClick, League);
		EventDelegate.Add(gameView.moreGames.GetComponent<UIButton>().onClick, MoreGames);
        UIEventListener.Get(gameView.garageBt).onClick += Garage;
        UIEventListener.Get(gameView.sevenDayBt).onClick += DailyBonus;
        UIEventListener.Get(gameView.wheelBt).onClick += LuckyWheel;
        UIEventListener.Get(gameView.saleBt).onClick += Sale;
        UIEventListener.Get(gameView.cupBt).onClick += OnCup;
        UIEventListener.Get(gameView.settingBt).onClick += OnSetting;
    }
    
    public override void OnEscape ()
    {
        Singleton<UIManager>.Instance.ShowPopWin(WindowName.ExitWin, true);
    }
    
    void Sale(GameObject go)
    {
        Singleton<UIManager>.Instance.ShowPopWin(WindowName.SaleWin, true);
    }

    void LuckyWheel(GameObject go)
    {
        Singleton<UIManager>.Instance.ShowPopWin(WindowName.LuckyWheelWin, true);
    }
    
    void DailyBonus(GameObject go)
    {
        Singleton<UIManager>.Instance.ShowPopWin(WindowName.DailyBonusWin, true);
    }
    
    void Garage(GameObject go)
    {
        Singleton<UIManager>.Instance.ChangeToNextWin(WindowName.GarageWin);
        // Also switches the scene camera to the garage view.
        Singleton<UIScene>.Instance.ShowGarageCamera();
    }
    
    void QuickPlay()
    {
        Singleton<UIManager>.Instance.ChangeToNextWin(WindowName.QuickPlayWin);
    }
    
    void StoryMode()
    {
        Singleton<UIManager>.Instance.ChangeToNextWin(WindowName.StoryModeChapterWin);
    }

    void League()
    {
        Singleton<UIManager>.Instance.ChangeToNextWin(WindowName.LeagueMenuWin);
    }
    
    void MoreGames()
    {
        Platform.ShowMoreGames();
        // Marks the more-games dot as seen before refreshing it, so the dot hides right away.
        Singleton<GameDataManager>.Instance.gameSetting.hasShowMoreGameRedDot = true;
        ShowMoreGameDot();
		Platform.FlurryLogEventMap("View","MoreGame","1");
    }
    
    void OnCup(GameObject go)
    {
        Singleton<UIManager>.Instance.ShowPopWin(WindowName.AchievementWin, true);
        // Only the cup sprite is hidden here, and its light sprite stays until SetNewSprite runs
        // again.
        gameView.cupNewSprite.enabled = false;
    }
    
    void OnSetting(GameObject go)
    {
        Singleton<UIManager>.Instance.ShowPopWin(WindowName.SettingWin, true);
    }
    
    void ShowMoreGameDot()
    {
        // The dot needs a positive server time and the seen flag still unset. Otherwise both
        // sprites are turned off.
        if(Platform.GetServerTime() > 0 && !Singleton<GameDataManager>.Instance.gameSetting.hasShowMoreGameRedDot)
        {
            UISprite s = gameView.moreGameNewLightSprite;
            gameView.moreGameNewSprite.enabled = s.enabled = true;
        }
        else
        {
            UISprite s = gameView.moreGameNewLightSprite;
            gameView.moreGameNewSprite.enabled = s.enabled = false;
        }
    }
    
	/// <summary>
	/// These flags are static, so they persist across window instances, and this class never resets
	/// hasShowAd or hasShowDailyBonus.
	/// </summary>
	public static bool hasShowAd ;
	public static bool isFirst ;
	public static bool hasShowDailyBonus;
		
    public override void Hide()
    {
        base.Hide();
    }
}
