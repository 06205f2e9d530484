/*
 * Holds the player's save record and settings in memory. It loads both from files under the
 * persistent data path in Awake and writes them back on every coin or gem change, on pause and on
 * destroy. Coin and gem spending feeds CheckQuest, which advances quest progress stored in the
 * same PlayerData. The sale helpers read car ownership and PlayerPrefs timestamps to decide
 * whether an offer shows, recording which one in gameSetting.saleIdx.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.Text;

[ExecuteInEditMode]
public class GameDataManager : Singleton<GameDataManager> {

	private string PlayerDataFilePath;
	private string SettingDataFilePath;
	public PlayerData playerData;
	public PlayerGameSetting gameSetting;
	public static Void_Int_Delegate onCoinNumChange;
	public static Void_Int_Delegate onGemNumChange;
	#region property
	/// <summary>
	/// Raising the total adds the difference to coinGet, and lowering it reports the amount spent
	/// to quest type 13: 500 set to 300 calls CheckQuest(13, 200). Setting the same value returns
	/// early, so no event fires and nothing is saved.
	/// </summary>
	public int CoinNum {	
		set {
			if (value > playerData.coin) {
				playerData.coinGet += (value - playerData.coin);
			} else if (value < playerData.coin) {
				CheckQuest(13, playerData.coin - value);
			} else {
				return;
			}
			playerData.coin = value;
			if(onCoinNumChange!=null)
				onCoinNumChange(playerData.coin);
			Save();
		}
		get {
			return playerData.coin;
		}
	}
	public int GemNum {	
		set {
			// An equal value falls into this branch and adds zero, so unlike CoinNum the event and
			// the save still run.
			if (value >= playerData.gem) {
				playerData.gemsGet += (value - playerData.gem);
			} else {
				CheckQuest(14, playerData.gem - value);
			}
			playerData.gem = value;
			if(onGemNumChange!=null)
				onGemNumChange(playerData.gem);
			Save();
		}
		get {
			return playerData.gem;
		}
	}
    public bool IsAdFree{
        set{
            gameSetting.isAdFree=value;
        }
        get{
            return gameSetting.isAdFree;
        }
    }
	/// <summary>
	/// Any assignment, whatever its value, stores FirstEnter as 1 and stamps EnterTick with the
	/// local time, after which the getter returns false.
	/// </summary>
	public static bool isFirstEnter
	{
		set{
				PlayerPrefs.SetInt("FirstEnter", 1);
				PlayerPrefs.SetString("EnterTick",DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
		}
		get{
			return PlayerPrefs.GetInt("FirstEnter",0)==0;
		}
	}
	#endregion property

	/// <summary>
	/// If no EnterTick was stored yet, the current time is saved and returned, so the sale window
	/// in CouldShowSale starts no later than the first call.
	/// </summary>
	public static DateTime GetEnterTick(){
		string time = PlayerPrefs.GetString("EnterTick");
		if(string.IsNullOrEmpty(time))
		{
			PlayerPrefs.SetString("EnterTick",DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
			return DateTime.Now;

		}else
		{
			return DateTime.Parse(time);
		}	        
	}

	/// <summary>
	/// Adds num to unfinished quest slots of type questID and clamps at the slot's target: target
	/// 1000, progress 900 and num 200 give 1100, stored as 1000. Slots already at or past their
	/// target are skipped.
	/// </summary>
	public void CheckQuest(int questID, int num) {
		PlayerData the_playerData = playerData;

		int [] dailyType = the_playerData.dailyQuestType;
		for (int the_qi = 0; the_qi < dailyType.Length; ++the_qi) {
			QuestDailyData data = CSVData.instance.questDailyData[dailyType[the_qi]];
			if (data.value <= the_playerData.dailyQuestNum[the_qi])
				continue;
			if (data.type == questID) {
				the_playerData.dailyQuestNum[the_qi] += num;

				if (data.value < the_playerData.dailyQuestNum[the_qi])
					the_playerData.dailyQuestNum[the_qi] = data.value;
				// Only the first matching unfinished daily slot takes the progress.
				break;
			}
		}

		int [] weeklyType = the_playerData.weeklyQuestType;
		for (int the_qi = 0; the_qi < weeklyType.Length; ++the_qi) {
			QuestWeeklyData data = CSVData.instance.questWeeklyData[weeklyType[the_qi]];
			if (data.value <= the_playerData.weeklyQuestNum[the_qi])
				continue;
			// The weekly loop has no break, so every unfinished slot of this type advances.
			if (data.type == questID) {
				the_playerData.weeklyQuestNum[the_qi] += num;

				if (data.value < the_playerData.weeklyQuestNum[the_qi])
					the_playerData.weeklyQuestNum[the_qi] = data.value;
			}
		}
	}

	public bool IsAlreadyBuySale()
	{
		if(!playerData.hasBoughtCar[3]
			||!playerData.hasBoughtCar[4])
			return false;
		else
			return true;
	}
	/// <summary>
	/// Offers the first of cars 3 and 4 the player lacks, writing 0 or 1 to saleIdx, and returns
	/// false when both are owned.
	/// </summary>
	public bool CouldShowResultSale()
	{
		if(!playerData.hasBoughtCar[3])
		{
			
			gameSetting.saleIdx=0;
			return true;
		}
		else if(!playerData.hasBoughtCar[4])
		{
			
			gameSetting.saleIdx=1;
			return true;
		}else
			return false;
	}
	public bool CouldShowSale()
	{
		if(gameSetting.shouldShowSale)
				{

						// The sale lasts 48 hours from the enter tick, or 96 hours once car 3 is
						// owned: entered at noon on day one without car 3, it ends at noon on day
						// three.
						double passedTime = playerData.hasBoughtCar[3]?4*24:2*24;        
						DateTime saleTo = GetEnterTick().AddHours(passedTime);
						// Once the window has passed or both cars are owned, shouldShowSale is
						// cleared and later calls return false without checking the time.
						if(saleTo<DateTime.Now){
							gameSetting.shouldShowSale = false;
							return false;
						}else
						{
							if(!playerData.hasBoughtCar[3]){
								gameSetting.saleIdx=0;
							}else if(!playerData.hasBoughtCar[4]){
							
								gameSetting.saleIdx=1;
							}else
							{
								gameSetting.shouldShowSale = false;
								return false;
							}
							return true;
						}

				}
		return false;
	}
	/// <summary>
	/// The first call stores the current time and returns false. Later calls on the same calendar
	/// day return true, and the first call on a new day restamps and returns false.
	/// </summary>
	public bool HaveShowSaleToday(){
		string day = PlayerPrefs.GetString("SaleDay");
		if(string.IsNullOrEmpty(day))
		{
			PlayerPrefs.SetString("SaleDay",DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
			return false;

		}else
		{	
			DateTime d = DateTime.Parse(day);
			bool isToday = d.Date == DateTime.Now.Date;
			if(!isToday)
			{

				PlayerPrefs.SetString("SaleDay",DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
			}

			return isToday;
		}	  
	}
	public bool HaveShowSaleGarage(){
		string day = PlayerPrefs.GetString("SaleGarage");
		if(string.IsNullOrEmpty(day))
		{
			PlayerPrefs.SetString("SaleGarage",DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
			return false;

		}else
		{	
			DateTime d = DateTime.Parse(day);
			bool isToday = d.Date == DateTime.Now.Date;
			if(!isToday)
			{
				
				PlayerPrefs.SetString("SaleGarage",DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
			}

			return isToday;
		}	          
	}
	public void Save()
	{
		DataHelper.Save(playerData,PlayerDataFilePath);
		DataHelper.Save(gameSetting,SettingDataFilePath);
	}
	void Awake()
	{
		InitPlayerData();
	}
	private void InitPlayerData()
	{	
		Debug.LogError("InitPlayerData()");
		PlayerDataFilePath = Application.persistentDataPath + "/abf2e34b";
		SettingDataFilePath = Application.persistentDataPath + "/ce23dda1";
		// A null load result creates a fresh record. Otherwise a record lacking the cup arrays
		// gets seven empty MatchInfo entries in each and is saved back.
		playerData = (PlayerData)DataHelper.Load(PlayerDataFilePath);
		if (playerData==null)
			CreateNewRecord();
		else{
			if(playerData.normalMatchCup == null)
				playerData.normalMatchCup = new MatchInfo[7];
			if(playerData.normalMatchCup[0] == null){
				for(int i = 0 ; i < playerData.normalMatchCup.Length ; i++){
					playerData.normalMatchCup[i] = new MatchInfo();
				}
			}
			if(playerData.deathCup == null)
				playerData.deathCup = new MatchInfo[7];
			if(playerData.deathCup[0] == null){
				for(int i = 0 ; i < playerData.deathCup.Length ; i++){
					playerData.deathCup[i] = new MatchInfo();
				}
			}
			DataHelper.Save(playerData,PlayerDataFilePath);
		}


		gameSetting = (PlayerGameSetting)DataHelper.Load(SettingDataFilePath);
		if(gameSetting==null)
		{
			gameSetting = new PlayerGameSetting();

		}
		AchievementItem.RefreshQuests(playerData);



	}
	/// <summary>
	/// Starts with car 0, vent 1, wheel 1, fire 0 and weapon 0 owned, 2000 coins and no gems, and
	/// saves at once. It relies on PlayerDataFilePath already being set by InitPlayerData.
	/// </summary>
	public void CreateNewRecord()
	{
		Debug.LogError("CreateNewRecord()");

		playerData=new PlayerData();
		playerData.hasBoughtCar[0]=true;
		playerData.hasBoughtVent[1]=true;
		playerData.hasBoughtWheel[1]=true;
		playerData.hasBoughtFire[0]=true;
		playerData.hasBoughtWeapon[0]=true;
		playerData.coin=2000;
		playerData.gem = 0;
		for(int i = 0 ; i < playerData.normalMatchCup.Length ; i++){
			playerData.normalMatchCup[i] = new MatchInfo();
		}
		for(int i = 0 ; i < playerData.deathCup.Length ; i++){
			playerData.deathCup[i] = new MatchInfo();
		}
		DataHelper.Save(playerData,PlayerDataFilePath);
	}
	public void OnDestroy()
	{
		Save();
	}
	public void OnApplicationPause (bool paused)
	{
		if (paused)
			Save();
	}


	/// <summary>
	/// Adds the exp. and return if player level changed
	/// </summary>
	/// <returns><c>true</c>, if the player level changed, <c>false</c> otherwise.</returns>
	public bool AddExp(int v)
	{
		
		if(v==0)
			return false;
		// Level 25 is the cap, and no exp is stored at that level.
		if(playerData.playerLevel==25)
			return false;
		bool plus=false;
		playerData.exp +=v;
		int current_playerLevel=playerData.playerLevel;
		// The threshold is indexed by the current level. A call gains at most one level and the
		// surplus stays as exp: level 3 with 80 exp, plus 50 against a next_exp of 100, gives
		// level 4 with 30 exp.
		int next_exp=CSVData.instance.playerLevelData[current_playerLevel].next_exp;	
		if(playerData.exp>=next_exp)
		{
			plus=true;
			playerData.playerLevel++;
			playerData.exp-=next_exp;
			Platform.FlurryLogEventMap("other","Player_Level",playerData.playerLevel.ToString());
		}

		return plus;

	}

	/// <summary>
	/// Adds the bp of the car, the player's level, an optional decor and the wheel and vent. A
	/// decIdx of 0 means no decor, while decor, wheel and vent indices are one-based, so wheelIdx 1
	/// reads tyreData[0].
	/// </summary>
	public int GetBPValue(int carIdx,int wheelIdx,int ventIdx, int decIdx)
	{
		int result=0;

		CarItemData carData=CSVData.instance.carItemData[carIdx];
		result+=carData.bp;
		PlayerLevelData playerData=CSVData.instance.GetPlayerLevelData(this.playerData.playerLevel);
		result +=playerData.bp;
		if(decIdx>=1)
		{
			DecorData decData=CSVData.instance.decorData[decIdx-1];
			result+=decData.bp;
		}
		TyreData wheelData=CSVData.instance.tyreData[wheelIdx-1];
		result+=wheelData.bp;

		RocketData ventData=CSVData.instance.rocketData[ventIdx-1];
		result+=ventData.bp;
		return result;

	}
	

}
