/*
 * Runs one match per scene. Awake keeps a single instance, trims team sizes on low quality,
 * subscribes to goals and starts audio. The Start coroutine builds the pitch and a GameSession,
 * then either hands over to the tutorial or plays the intro and countdown. gameState gates the
 * rest: Update advances the clock only while Playing and calls HalfTime or GameOver when time runs
 * out, and GoalSeq and GameOverSeq stop early once the state is Stop.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameManager : MonoBehaviour {
	public static GameManager instance;

	public GameState gameState = GameState.Stop;
	internal GameSession gameSession;
	public GameType gameType;
	public CameraManager carCamera;
	public LineRenderer lineRender;
	public bool AIDebug=true;
	internal int boostIdx=0;

	public AnimationCurve goalTimeCurve;
	
	internal GameWin gameWin;


	void Awake () {       
		if (instance == null && !instance) {
			Debug.Log("Awake GameManager!");
			instance = this;
		} else{
			Debug.Log("there is a GameManager!");
			GameObject.Destroy(gameObject);
			return;
		}
		// On low quality, three-car teams are cut to two before any cars are loaded.
		if (QualityManager.CurrentQuality==Quality.Low)
		{
			if (GlobalData.BlueTeamMember==3)
				GlobalData.BlueTeamMember=2;
			if (GlobalData.RedTeamMember==3)
				GlobalData.RedTeamMember=2;

		}


		gameType=GlobalData.gameType;

		if(AIDebug)
			lineRender.gameObject.active=true;
		// Only p1 and Normal matches react to goals, so other modes never run GoalSeq.
		if(gameType==GameType.p1 || gameType==GameType.Normal){
			Singleton<EventManager>.Instance.RegisterListener (GameEvent.Game_Goal ,Goal);
		}
		
		Singleton<AudioManager>.Instance.InitGameAudio();
		if(gameType==GameType.Deathmatch)
			Singleton<AudioManager>.Instance.PlayBGM(2);
		else
			Singleton<AudioManager>.Instance.PlayBGM(1);
		FlurryLog();

	}

	private void FlurryLog()
	{
		if(GlobalData.gameMode==GameMode.Story)
		{
			// Levels, weapon and boost IDs are logged one-based, and raising lastFirstPlayLevel
			// makes level_firstPlay fire once per new level.
			int level=GlobalData.level+1;
			Platform.FlurryLogEventMap("Story Mode","level_start",level.ToString());
			if(level>Singleton<GameDataManager>.Instance.playerData.lastFirstPlayLevel)
			{
				Singleton<GameDataManager>.Instance.playerData.lastFirstPlayLevel=level;
				Platform.FlurryLogEventMap("Story Mode","level_firstPlay",level.ToString());
			}
		}
		Platform.FlurryLogEventMap("other","weapon_use",(Singleton<GameDataManager>.Instance.playerData.weaponID+1).ToString());
		Platform.FlurryLogEventMap("other","boost_use",(Singleton<GameDataManager>.Instance.playerData.boostID+1).ToString());
	}


	/// <summary>
	/// Deathmatch and p1 run 120 seconds as a single period, while every other type gets 90 and is
	/// split into halves, as IsHalfMatch reports.
	/// </summary>
	public float GetMatchTime()
	{
		if(GlobalData.gameType==GameType.Deathmatch || GlobalData.gameType == GameType.p1)
			return 120f;
		else
			return 90f;
	}
	public bool IsHalfMatch()
	{
		if(GlobalData.gameType==GameType.Deathmatch || GlobalData.gameType == GameType.p1)
			return false;
		else
			return true;
	}
	IEnumerator Start(){
		Singleton<PitchManager>.Instance.Init(gameType);

		GameObject g=new GameObject("GameSession");
		gameSession=g.AddComponent<GameSession>();
		gameSession.InitTime(GetMatchTime(),IsHalfMatch());
		// In a tutorial the coroutine ends here without loading cars. InitTut and FinishedTut
		// carry out the loading, camera setup, Playing state and Game_Start that the path below
		// performs.
		if(TutorialManager.isInTut)
		{
			Platform.HideFakeLoading();
			Debug.LogError("openGameCnt: "+Util.OpenGameCnt);
			if(Util.OpenGameCnt>1)
			{
				Debug.LogError("Show FullScreenSmall");
				Platform.ShowFullScreenSmall();
			}
			Singleton<PitchManager>.Instance.SetTutPos();
			Singleton<TutorialManager>.Instance.ShowTeam();
			yield break;
		}
		else
		{
			// The screen goes black and one frame passes before the camera and game window are set
			// up.
			Singleton<UIManager>.Instance.info.cameraFade.ShowBlack();
			yield return null;			

		}
		Singleton<CameraManager>.Instance.Init();
		gameWin=(GameWin)Singleton<UIManager>.Instance.ShowWin(WindowName.GameWin);
		gameWin.ShowGameUI(false);
		gameWin.InitGameWin(GetMatchTime(),IsHalfMatch());
		// The first shot-balls and the first death match explain their rules during the intro.
		bool[] hasTut = Singleton<GameDataManager>.Instance.playerData.hasTut;
		if(gameType==GameType.ShotBallsMatch && !hasTut[2])
			Singleton<TutorialManager>.Instance.ShowTut(2);
		else if(gameType==GameType.Deathmatch && !hasTut[3])
			Singleton<TutorialManager>.Instance.ShowTut(3);
		// The intro goes on once the player has read the tip, which clears isInTut.
		while(TutorialManager.isInTut)
			yield return null;


		Singleton<CarManager>.Instance.LoadCars(gameType);
	
		Singleton<UIManager>.Instance.info.cameraFade.FadeToLight(1f);
		yield return Yielder.GetWaitForSeconds(0.7f);
		Singleton<CameraManager>.Instance.ShowAnimation();
		// During the intro, pitch index 3 shows its lift, and pitch 4 closes its door and makes
		// the red team's door solid.
		if(GlobalData.PitchIdx==3)
		{
			Singleton<PitchManager>.Instance.pitchInfo.ShowLift();
		}
		else if(GlobalData.PitchIdx==4)
		{
			StartCoroutine(Singleton<PitchManager>.Instance.ShowDoorClose());
			Singleton<PitchManager>.Instance.pitchInfo.ChangeDoorToSolid(TeamColor.Red);
		}

		yield return Yielder.GetWaitForSeconds(0.6f);
		gameWin.ShowStartAnim();
		yield return Yielder.GetWaitForSeconds(3f);
		Singleton<UIManager>.Instance.info.cameraFade.FadeBlackThenLight(1.5f);
		yield return Yielder.GetWaitForSeconds(0.8f);
		gameWin.EndStartAnim();
		InitCamera();
		yield return Yielder.GetWaitForSeconds(1f);

		// Each countdown step lasts one second. gameState becomes Playing only after Go, so Update
		// does not run the clock during the intro.
		gameWin.ShowUIState(GameStateEvent.Three);
		Singleton<AudioManager>.Instance.PlayCountDown();
		yield return Yielder.GetWaitForSeconds(1f);
		gameWin.ShowUIState(GameStateEvent.Two);
		Singleton<AudioManager>.Instance.PlayCountDown();
		yield return Yielder.GetWaitForSeconds(1f);
		gameWin.ShowUIState(GameStateEvent.One);
		Singleton<AudioManager>.Instance.PlayCountDown();
		yield return Yielder.GetWaitForSeconds(1f);
		gameWin.ShowUIState(GameStateEvent.Go);
		Singleton<AudioManager>.Instance.GameStart_Go();
		gameState = GameState.Playing;
		Singleton<EventManager>.Instance.SendEvent (GameEvent.Game_Start);
		Singleton<Replay>.Instance.Init(gameType);
		if(gameType==GameType.Deathmatch)
		{
			Singleton<PitchManager>.Instance.pitchInfo.StartMoveLight();
		}

		yield break;
	}

	public void FinishedTut()
	{
		gameState = GameState.Playing;
		Singleton<EventManager>.Instance.SendEvent (GameEvent.Game_Start);
	}

	public void InitTut()
	{
		gameWin=(GameWin)Singleton<UIManager>.Instance.ShowWin(WindowName.GameWin);
		Singleton<CarManager>.Instance.LoadCars(gameType);
		InitCamera();
	}
	/// <summary>
	/// The camera follows the player car with a second target: none in ShotBallsMatch, the nearest
	/// enemy car in Deathmatch and the ball in every other type.
	/// </summary>
	void InitCamera()
	{

		CarBase playerController= Singleton<CarManager>.Instance.playerController;
		Transform enemyTrans = null;
		if(gameType==GameType.ShotBallsMatch){
		}else if(gameType==GameType.Deathmatch){
			
			enemyTrans = Singleton<CarManager>.Instance.GetNearestEnemyCar(playerController);
		}
		else {
			
			enemyTrans= Singleton<PitchManager>.Instance.ballTrans;

		}
		Singleton<CameraManager>.Instance.Init(playerController,enemyTrans);
	}
	
	void Update () {

		if(gameState!=GameState.Playing)
			return;
		// UpdateTime returns false once time runs out. In a split match an expiry outside the
		// second half goes to HalfTime, and any other expiry goes to GameOver.
		bool timeLeft=gameSession.UpdateTime(Time.deltaTime);
		gameWin.ShowLeftTime(gameSession.gameTimeLeft);
		if(!timeLeft)
		{
			if(gameSession.isHalf&&gameSession.currentHalf!=2)
				HalfTime();
			else
				GameOver();
		}

		if(gameType==GameType.Deathmatch)
		{

			float minD=Singleton<PitchManager>.Instance.GetLightDist();
			Singleton<CarManager>.Instance.CheckCarPos(minD);
		}
		
	}

	public void HalfTime(){
		// Stopping the state halts the clock until CoStart2HalfTime sets Playing again after its
		// countdown.
		gameState = GameState.Stop;
		Singleton<UIManager>.Instance.ChangeToNextWin(WindowName.HalfTimeWin);
		Singleton<EventManager>.Instance.SendEvent (GameEvent.Game_HalfTime);
		
	}
	/// <summary>
	/// Restarts the cars and the session time, then plays the same one-second countdown before
	/// Game_StartSecondHalf.
	/// </summary>
	public void EndHalfTime(){
		gameWin.StartSecondHalf();
		Singleton<CarManager>.Instance.GameRestart();
		gameSession.StartSecondHalf();
		StartCoroutine(CoStart2HalfTime());
	}
	IEnumerator CoStart2HalfTime(){
		yield return Yielder.GetWaitForSeconds (1f);
		gameWin.ShowUIState(GameStateEvent.Three);
		Singleton<AudioManager>.Instance.PlayCountDown();
		yield return Yielder.GetWaitForSeconds(1f);
		gameWin.ShowUIState(GameStateEvent.Two);
		Singleton<AudioManager>.Instance.PlayCountDown();
		yield return Yielder.GetWaitForSeconds(1f);
		gameWin.ShowUIState(GameStateEvent.One);
		Singleton<AudioManager>.Instance.PlayCountDown();
		yield return Yielder.GetWaitForSeconds(1f);
		gameWin.ShowUIState(GameStateEvent.Go);
		Singleton<AudioManager>.Instance.GameStart_Go();
		Singleton<EventManager>.Instance.SendEvent (GameEvent.Game_StartSecondHalf);
		gameState = GameState.Playing;
		yield break;
	}

	public void GameOver(){
		if(gameState == GameState.Stop)
			return;
		StartCoroutine(GameOverSeq());
	}



	IEnumerator GameOverSeq() {
		// Waiting one frame and checking again means that if GameOver is called twice in one
		// frame, only the first sequence proceeds. The result window opens two seconds after
		// Game_Over.
		yield return null;

		if(gameState == GameState.Stop)
			yield break;
		gameState = GameState.Stop;
		Singleton<AudioManager>.Instance.GameOver();

		Singleton<EventManager>.Instance.SendEvent (GameEvent.Game_Over);
		gameWin.GameOver(ResultWin.IsWin());

		yield return Yielder.GetWaitForSeconds(2);
		Singleton<UIManager>.Instance.ChangeToNextWin(WindowName.ResultWin);
		

	}

	public void Goal(){
		
		// Goals during a tutorial get no slow motion or replay.
		if(TutorialManager.isInTut)
			return;
		
		StartCoroutine(GoalSeq());
	}


	public IEnumerator GoalSeq(){
		// Goals scored while a replay is playing are ignored. A match stopped during the
		// 0.2-second wait gets no replay.
		if(Singleton<Replay>.Instance.isReplay)
			yield break;
		yield return Yielder.GetWaitForSeconds(0.2f);

		if(gameState == GameState.Stop)
			yield break;
		// For 0.15 seconds of scaled time, timeScale follows goalTimeCurve as progress goes from 0
		// to 1. fixedDeltaTime is scaled with it so physics steps shrink with game time: a curve
		// value of 0.2 with a base of 0.02 gives 0.004.
		float time=0.15f;
		float startTime=Time.time;

		float endTime=startTime+time;
		float fixedDelta=Time.fixedDeltaTime;
		while(Time.time<endTime)
		{
			Time.timeScale=goalTimeCurve.Evaluate((Time.time-startTime)/time);
			Time.fixedDeltaTime=fixedDelta*Time.timeScale;
			yield return null;
		}
		Time.timeScale=1;
		Time.fixedDeltaTime=fixedDelta;

		yield return Yielder.GetWaitForSeconds(1.3f);

		Singleton<Replay>.Instance.StartReplay();
		
	
		
		yield break;
	}



	/// <summary>
	/// Reloads the current scene from scratch, whereas Restart only sends Game_Restart to
	/// listeners.
	/// </summary>
	public void Reload(){
		Application.LoadLevel(Application.loadedLevel);
	}
	public void Restart(){
		Singleton<EventManager>.Instance.SendEvent (GameEvent.Game_Restart);
	}


}
