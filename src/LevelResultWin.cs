/*
 * Shows the end-of-level result for story mode. LevelResultWin.Show reads the current level's
 * mission rows and the player car's match counters and builds a three-bit star mask. On a win it
 * also advances level and chapter progress and merges the stars into saved data, and in every case
 * it logs analytics and saves. LevelResultView then reveals the earned stars one at a time and
 * draws the two team scores as digit sprites. Mission checks live in the public static
 * FinishedMission, which maps a mission index and target value to a pass or fail. Next and Boost
 * leave by loading the UI scene, and Retry reloads the current scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelResultView : WindowView
{
    public UILabel[] missionTxts;
    public GameObject[] stars;
    public GameObject[] unStars;
    public GameObject nextBt;
    public GameObject boostBt;
    public GameObject retryBt;
    public GameObject menuBt;
    public GameObject goldKuLou;
    public GameObject silverKuLou;
	
	public UISprite[] redNumSprites;
	public UISprite[] blueNumSprites;
	
	public UILabel title1;
	public UILabel title2;
	public TweenScale tw;
	
	public GameObject starBoom;
	/// <summary>
	/// Index i holds the sprite for digit i, so a digit value maps straight to its sprite name.
	/// </summary>
	string[] redNumSpriteName = new string[]
	{
	"R0",
	"R1",
	"R2",
	"R3",
	"R4",
	"R5",
	"R6",
	"R7",
	"R8",
	"R9",
	};
	
	string[] blueNumSpriteName = new string[]
	{
	"B0",
	"B1",
	"B2",
	"B3",
	"B4",
	"B5",
	"B6",
	"B7",
	"B8",
	"B9",
	};
	
	/// <summary>
	/// Draws a score of up to two digits, clamping values above 99 to 99. For 37, ten = 3 and unit
	/// = 7: sprite 0 shows the unit digit and sprite 1 is enabled for the tens. For values 0 to 9
	/// only sprite 0 is set, and sprite 1 keeps whatever state it already had.
	/// </summary>
	public void ShowRedNum(int num)
	{
		if (num > 99) {
			num = 99;
		}
		
		if (num > 9) {
			int ten = num / 10;
			int unit = num % 10;
			redNumSprites[0].spriteName = redNumSpriteName[unit];
			redNumSprites[1].enabled = true;
			redNumSprites[1].spriteName = redNumSpriteName[ten];
		} else {
			redNumSprites[0].spriteName = redNumSpriteName[num];
		}
		
			
	}
	
	/// <summary>
	/// Hides all three stars at once, then reveals the earned ones over time. Bits 1, 2 and 4 of
	/// starMask stand for stars 0, 1 and 2.
	/// </summary>
	public void ShowStar(int starMask)
	{
		for (int i = 0; i < 3; ++i){
			stars[i].active = false;
		}
		StartCoroutine(CoShowStar(starMask));
	}
	
	/// <summary>
	/// After a 0.2 s pause, each set bit turns its star on and waits 0.12 s. It then moves the
	/// single starBoom effect under the matching unStars slot, replays it and waits 0.25 s.
	/// starsSeq counts only the stars that got the effect, so a mask of 5 (bits 0 and 2) plays star
	/// sounds 0 and 1. If starBoom is unset, the stars still appear with the same timing but with
	/// no effect or sound.
	/// </summary>
	IEnumerator CoShowStar(int starMask)
	{
		float waitTime = 0.2f;
		yield return new WaitForSeconds(waitTime);
		int starsSeq = 0;
		for (int i = 0; i < 3; ++i){
			if ((starMask & (1 << i)) != 0){
				stars[i].active = true;
				yield return Yielder.GetWaitForSeconds(0.12f);
				{
					if(starBoom)
					{
						starBoom.transform.parent = unStars[i].transform;
						starBoom.transform.localPosition = Vector3.zero;
						starBoom.SetActiveRecursively(true);
						starBoom.GetComponent<ParticleSystem>().Play();
						Singleton<AudioManager>.Instance.PlayGetStar(starsSeq ++);
					}
				}
				yield return Yielder.GetWaitForSeconds(0.25f);
			}
		}
	}
	
	/// <summary>
	/// Uses the same digit layout and 99 clamp as ShowRedNum, with the blue sprite set.
	/// </summary>
	public void ShowBlueNum(int num)
	{
		if (num > 99) {
			num = 99;
		}
		if (num > 9) {
			int ten = (int)(num / 10);
			int unit = num % 10;
			blueNumSprites[0].spriteName = blueNumSpriteName[unit];
			blueNumSprites[1].enabled = true;
			blueNumSprites[1].spriteName = blueNumSpriteName[ten];
		} else {
			blueNumSprites[0].spriteName = blueNumSpriteName[num];
		}
		
	}
	
	/// <summary>
	/// Overwrites the next button's label text when the view starts.
	/// </summary>
	void Start()
	{
		Debug.Log("!! LevelResultView Start =============");
		nextBt.GetComponentInChildren<UILabel>().text = "下一步";
	}
}

public class LevelResultWin : WindowBase 
{
    internal LevelResultView gameView;
    
    protected override void Register ()
    {
        // Base registration runs first, and the menu and next buttons share the Next handler.
        base.Register ();
        gameView = (LevelResultView)view;
        UIEventListener.Get(gameView.nextBt).onClick += Next;
        UIEventListener.Get(gameView.menuBt).onClick += Next;
        UIEventListener.Get(gameView.boostBt).onClick += Boost;
        UIEventListener.Get(gameView.retryBt).onClick += Retry;
		
    }
	
    public override void Show ()
    {
		Debug.Log("!! LevelResultWin Show =======");
        base.Show ();
		
		// The shared star effect is hidden up front, and CoShowStar re-enables it only when a star
		// is revealed.
		if(gameView.starBoom){
        	gameView.starBoom.SetActiveRecursively(false);
		}
		
		int level = GlobalData.level;
        LevelData levelData = CSVData.instance.levelData[level];
        PlayerData playerData = Singleton<GameDataManager>.Instance.playerData;
        LevelMissionData[] lmData = CSVData.instance.levelMissionData;
		
        // The first mission text always comes from row 0. Missions two and three are 1-based
        // indices into the table, and their text fills a {0} placeholder with the level's target
        // value.
        gameView.missionTxts[0].text = lmData[0].mission;
		string tmpTxt = lmData[levelData.mission2 - 1].mission;
        gameView.missionTxts[1].text = string.Format(tmpTxt, levelData.v2);
        tmpTxt = lmData[levelData.mission3 - 1].mission;
        gameView.missionTxts[2].text = string.Format(tmpTxt, levelData.v3);
        
        // Bit 0 comes from winning, bit 1 from mission 2 and bit 2 from mission 3. A loss leaves
        // the mask at 0, so no stars or progress are recorded.
        int starMask = 0;
        if (ResultWin.win){
            starMask = 1;
            if (FinishedMission(levelData.mission2, levelData.v2)){
                starMask += 2;
            }
            if (FinishedMission(levelData.mission3, levelData.v3)){
                starMask += 4;
            }
            
            // Progress advances only when the won level is the furthest unlocked one, so replaying
            // older levels changes nothing here. currentLevel is capped at 50. Winning a level
            // where level % 5 == 4 (e.g. 4, 9, 14) also moves to the next chapter, capped at 10.
            if (level == playerData.currentLevel)
            {
                playerData.currentLevel ++;
                if (playerData.currentLevel > 50)
                    playerData.currentLevel = 50;
                
                if ((level % 5) == 4)
                {
                    playerData.currentChapter ++;
                    if (playerData.currentChapter > 10)
                        playerData.currentChapter = 10;
                }
            }
            
            //star
            int starInfo = Singleton<GameDataManager>.Instance.playerData.levelStar[level];
            int preStarNum = GetStarNum(starInfo);
            // Stars are OR-ed into the saved mask, so a replay never removes stars. Example: a
            // saved 3 (two stars) and a new 5 give 7, three stars, and the chapter total grows by
            // 1.
            starInfo = starInfo | starMask;
            Singleton<GameDataManager>.Instance.playerData.levelStar[level] = starInfo;
            int currentStarNum = GetStarNum(starInfo);
            if(currentStarNum > preStarNum)
            {
                int chapter = GlobalData.GetChapterFromLevel();
                Singleton<GameDataManager>.Instance.playerData.chapterStar[chapter] += currentStarNum - preStarNum;
            }

			Platform.FlurryLogEventMap ("Story Mode", "Level_Win", (GlobalData.level + 1).ToString());
			
			// A win on a level that had no saved stars before is also logged as a first win.
			// Levels are reported 1-based.
			if(preStarNum == 0){
			
			Platform.FlurryLogEventMap ("Story Mode", "Level_FirstWin", (GlobalData.level + 1).ToString());
			}
        }
        			
		else{
			Platform.FlurryLogEventMap ("Story Mode", "Level_Fail", (GlobalData.level + 1).ToString());
		}
		
		
        gameView.ShowStar(starMask);
        // A win hides menu and retry so only next remains, and a loss hides next.
        if (ResultWin.win) {
            gameView.menuBt.SetActiveRecursively(false);
            gameView.retryBt.SetActiveRecursively(false);
        } else {
            gameView.nextBt.SetActiveRecursively(false);
        }
		
        int blueNum = GameManager.instance.gameSession.blueScores;
        int redNum = GameManager.instance.gameSession.redScores;
		
		gameView.ShowBlueNum(blueNum);
		gameView.ShowRedNum(redNum);

		
		
        // A win keeps the gold skull and stops the scale tween, and a loss keeps the silver skull
        // and runs the tween.
        if (ResultWin.win) {
            gameView.silverKuLou.SetActiveRecursively(false);
            gameView.tw.enabled = false;
        } 
		else {
            gameView.goldKuLou.SetActiveRecursively(false);
            gameView.tw.enabled = true;
        }
		string txt1 = (ResultWin.win ? ("你赢了") : ("你输了"));
		gameView.title2.text = txt1;
		gameView.title1.text = txt1;
		
		
        // Persists the progress and star changes made above.
        Singleton<GameDataManager>.Instance.Save();
    }
    
    /// <summary>
    /// Counts the set bits among the low three, e.g. 6 gives 2. Higher bits are ignored.
    /// </summary>
    int GetStarNum(int v)
    {
        int num = 0;
        for (int i = 0 ; i < 3 ; ++i)
        {
            if ((v & (1 << i)) != 0)
                num ++;                
        }
        return num;
    }
    
    /// <summary>
    /// Compares the player car's match counters with the mission's target v. Indices 2 to 5 and 14
    /// use v, while 7 to 11 use fixed thresholds and ignore it. Index 6 and any unlisted index,
    /// including 1, return false. Index 12 reads a flag on CarManager, 13 reads ResultWin.isMyMVP,
    /// and 15 passes only with zero deaths.
    /// </summary>
    public static bool FinishedMission(int missionIdx, int v)
    {
        CarData carData = Singleton<CarManager>.Instance.playerController.carData;
        switch (missionIdx) 
        {
		case 2:
            return carData.goal >= v;
        case 3:
	        return carData.crash >= v;
		case 4:
            return carData.damage >= v;
        case 5:
	        return carData.firstTouch >= v;
		case 6:
            return false;
        case 7:
			return carData.goal >= 3;
        case 8:
            return carData.maxKill >= 2;
        case 9:
            return carData.maxKill >= 3;
        case 10:
            return carData.maxKill >= 4;
        case 11:
            return carData.maxKill >= 5;
        case 12:
			return Singleton<CarManager>.Instance.redAce;
        case 13:
            return ResultWin.isMyMVP;
        case 14:
            return carData.useWeapons >= v;
        case 15:
            return (carData.die == 0);
        }
        return false;
	}
    
    void Next(GameObject go)
    {
        // Inside the tutorial the result leads back to the main window instead of the level list.
        // The target is stored in UIScene.nextWin before the UI scene loads.
        if (TutorialManager.isInTut)
        {
            UIScene.nextWin = WindowName.MainWin;
        }
        else
        {
            UIScene.nextWin = WindowName.StoryModeLevelWin;
        }
        Loading.LoadToUI();
    }
    
    void Boost(GameObject go)
    {
        // GarageWin.isShowBoost is set before the load, so it is already true when the garage
        // window is reached.
        GarageWin.isShowBoost = true;
        UIScene.nextWin = WindowName.GarageWin;
        Loading.LoadToUI();
    }
    
    void Retry(GameObject go)
    {
		 // Reloads the currently loaded scene by index, which restarts the level.
		 Application.LoadLevel(Application.loadedLevel);
    }
}
