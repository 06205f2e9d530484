/*
 * Drives the in-match HUD: the score digits for both teams, the clock, the boost gauge, the prop
 * icon and its cooldown dial, event banners and the game-over banner. The prop cooldown is shared
 * state: StartPropCD stores a duration and an absolute end time in fields, and the CoCD coroutine
 * reads them every frame to drain propCD. Show restarts CoCD from those same fields. Banners
 * replay by resetting and then playing forward the UITweener components found on their sprites.
 */
using System.Collections;
using UnityEngine;
using System.Text;

public class GameWinView : WindowView {
	public GameObject gamePlayView;
	public GameObject boostBt;
	public GameObject changeCamBt;
	public GameObject pauseBt;
	public GameObject changeBt;
	public GameObject propBt;

	public JoystickController joystic;

	public UISprite[] redNumSprites;
	public UISprite[] blueNumSprites;

	public UILabel time;

	public UISprite propIcon;

	public UITexture iceTexture;
	public UISprite timeStopTexture;

	public UISprite propCD;

	public GameObject mainView;
	public GameObject replayView;
	public GameObject replayBg;

	public UISprite uiStateSprite;
	public UISprite uiStateSprite2;
	public UISprite gameOverSprite;

	public ShowBroken broken;
	public SpriteAnimation propSpriteAnimation;

	public UISprite normalPropBoard;

	public UILabel timeStopLabel;


	public UISprite shootRedGoalTips;

	public GameObject animShow;
	public UILabel animLabel;
	public UITweener animItemTweener;
	public GameObject dieGo;
	public UILabel dieCountDown;
	public ReviveCountDown reviveCountDown;

	public UISprite boostFill;
	public UISprite boostFull;
	public UISprite boostLogo;
	public TweenAlpha gameOverTw;
	public UILabel firstHalfLabel;

	public UISlider myCarBlood;

	private float cdTime;
	private float endTime;

	string[] redNumSpriteName = new string[] { "R0","R1","R2","R3","R4","R5","R6","R7","R8","R9" };
	string[] blueNumSpriteName = new string[] { "B0","B1","B2","B3","B4","B5","B6","B7","B8","B9" };

	StringBuilder sb = new StringBuilder(16);
	/// <summary>
	/// Reuses one StringBuilder, cleared by setting Length to 0, and writes minutes, a colon and
	/// zero-padded seconds; 125 gives "2:05".
	/// </summary>
	public void ShowLeftTime(int time_s){
		sb.Length=0;
		sb.Append(time_s/60);
		sb.Append(":");
		sb.Append((time_s % 60).ToString("00") );
		time.text=sb.ToString();
	}

	/// <summary>
	/// Caps at 99 because only two digit sprites exist. The tens sprite shows from 10 on.
	/// </summary>
	public void ShowRedNum(int num){
		if (num >99) {
			num=99;
		}
		
		// Sprite 0 holds the ones digit and sprite 1 the tens. For 47, bitL is 7 and bitH is 4.
		// num must not be negative, since it indexes the name array directly.
		if (num > 9) {
			
			int bitH = num /10;
			int bitL = num % 10;
			redNumSprites[0].spriteName = redNumSpriteName[bitL];
			redNumSprites[1].enabled=true;
			redNumSprites[1].spriteName = redNumSpriteName[bitH];
		}else{
			
			redNumSprites[0].spriteName = redNumSpriteName[num];
			redNumSprites[1].enabled=false;
		}
	}
	
	/// <summary>
	/// Indexed by the GameStateEvent value in ShowUIState, so the entries must stay in the enum's
	/// order. The first three entries go to uiStateSprite and the rest go to uiStateSprite2.
	/// </summary>
	string[] uiStateSpriteName=new string[]{"1","2","3","FIRST TOUCH01","KILL01","DOUBLE KILL01","TRIPLE KILL01","PANTTA KILL01","ULTRA KILL01","GODLIKE01","ACE01","GOAL01","go"};


	public override void Show (){
		base.Show();
		// An enabled propCD means a cooldown was running. Restarting CoCD resumes draining toward
		// the stored endTime after the window is shown again.
		if(propCD.enabled){
			StartCoroutine("CoCD");
		}
	}

	/// <summary>
	/// endTime is in Time.time terms, not a duration. With cdTime 5 and endTime = now + 5, the fill
	/// is 0.6 two seconds later.
	/// </summary>
	public void StartPropCD(float cdTime,float endTime){		
		// Stopping first keeps a single coroutine writing fillAmount.
		if(propCD.enabled){
			StopCoroutine("CoCD");
		}

		this.cdTime=cdTime;
		this.endTime=endTime;
		StartCoroutine("CoCD");
	}
	IEnumerator CoCD(){
		propCD.enabled=true;
		// When Time.time reaches endTime the loop ends, but the sprite stays enabled until
		// EndPropCD hides it.
		while(Time.time<endTime){
			propCD.fillAmount=Mathf.Clamp01((endTime-Time.time)/cdTime);
			yield return null;
		}
	}

	public void EndPropCD(){
		propCD.enabled=false;
	}
	
	public void ShowBlueNum(int num){
		if (num >99) {
			num=99;
		}
		
		
		if (num > 9) {
			
			int bitH = num /10;
			int bitL = num % 10;
			
			blueNumSprites[0].spriteName=blueNumSpriteName[bitL];
			blueNumSprites[1].enabled=true;
			blueNumSprites[1].spriteName=blueNumSpriteName[bitH];
		}else{			
			blueNumSprites[0].spriteName=blueNumSpriteName[num];
			blueNumSprites[1].enabled=false;
		}
	}


	public void SetBoostValue(float v){
		if(v<0.01f){
			boostLogo.spriteName="jiashu_anniu2";
		}else if(boostFill.fillAmount<0.05f){
			boostLogo.spriteName="jiashu_anniu";			
		}

		boostFill.fillAmount=v;

		// boostFull lights only above 0.99, so a value of exactly 0.99 does not count as full.
		if(v>0.99f){
			boostFull.enabled=true;
		}else{
			boostFull.enabled=false;
		}
	}

	public void SetPropIcon(PropType type){
		if(type==PropType.None){
			propIcon.enabled=false;
			return;
		}

		propIcon.enabled=true;
		propIcon.spriteName=Singleton<PropsSystem>.Instance.GetSpriteName(type);
	}

	/// <summary>
	/// The joystick and the boost, prop, pause and camera buttons are shown or hidden together.
	/// </summary>
	public void SetTut(bool visible){
		joystic.SetVisible(visible);
		boostBt.SetActiveRecursively(visible);
		propBt.SetActiveRecursively(visible);
		pauseBt.SetActiveRecursively(visible);
		changeCamBt.SetActiveRecursively(visible);
	}

	public void ShowCountDown(int num){
		uiStateSprite.spriteName=num.ToString();
	}
	
	
	public void ShowUIState(GameStateEvent e){
		int n=(int)e;
		UISprite s=null;
		// Values 0 to 2 are the countdown digits and use the first sprite. Later events use the
		// second sprite, so a kill banner can overlap a countdown.
		if(n<=2){
			s=uiStateSprite;
		}else{
			s=uiStateSprite2;
		}
		s.spriteName=uiStateSpriteName[(int)e];
		
		GameTools.AdjustSprite(s,800f);
		
		UITweener[] tls=s.GetComponents<UITweener>();
		// Resetting before playing makes a repeated event replay from the start.
		for(int i=0;i<tls.Length;i++){
			tls[i].ResetToBeginning();
			tls[i].PlayForward();
		}
	}
	
	public void GameOver(bool win){
		Debug.Log("!! GameWinView GameOver  ===="+win.ToString());
		
		UITweener[] tls=gameOverSprite.GetComponents<UITweener>();
		foreach(var t in tls){
			t.PlayForward();
		}

		// The first child's UILabel receives the win or lose text. The text is skipped if that
		// child has no label.
		var lb=gameOverSprite.transform.GetChild(0).GetComponent<UILabel>();
		if(lb){
			lb.text=win?"你赢了":"你输了";
			
		}

		gameOverTw.PlayForward();
	}
	
	public void ShowStopTime(int timeLeft){
		timeStopLabel.text=timeLeft.ToString();
		
		// The label tweens are reset before playing, so each tick animates again.
		UITweener[] tls=timeStopLabel.GetComponents<UITweener>();
		for(int i=0;i<tls.Length;i++){
			tls[i].ResetToBeginning();
			tls[i].PlayForward();
		}
	}

}
