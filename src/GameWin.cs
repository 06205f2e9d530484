/*
 * Controls the in-match HUD: Register wires buttons to camera, boost, prop, pause and replay
 * actions, and subscribes to the session's clock and score events; the rest is driven through
 * public methods. The main HUD, the replay view and the death overlay replace one another. Values
 * that arrive while the HUD is hidden, such as boost, are cached and reapplied when it returns.
 * Clock and stop-time updates are filtered so the view changes only on new values.
 */
using UnityEngine;

public class GameWin : WindowBase
{
    internal GameWinView gameView;

    PropType currentProp = PropType.None;
    float lastBoostNum = 0;
    int leftTime_int = -1;
    int lastShowStopTime = -1;
    
    /// <summary>
    /// Null until Register has cast the view, so callers must check.
    /// </summary>
    public JoystickController joystic
    {
        get {
            if (gameView != null)
                return gameView.joystic;
            else
                return null;
        }
    }

    #region override parent's method
    public override void Awake()
    {
        base.Awake();
    }

    public override void Show()
    {
        base.Show();

        SetPlayWin();
        gameView.replayView.SetActiveRecursively(false);
        gameView.animShow.SetActiveRecursively(false);
        gameView.dieGo.SetActiveRecursively(false);
    }
    #endregion

    #region start game animation
    /// <summary>
    /// The first-half label is only switched on here, never off.
    /// </summary>
    public void InitGameWin(float t, bool halfMatch)
    {
        ShowLeftTime(t);
       
        if (halfMatch)
        {
            gameView.firstHalfLabel.enabled = true;
        }
    }

    public void StartSecondHalf()
    {
        gameView.firstHalfLabel.text = "下半场";
    }

    public void ShowGameUI(bool vis)
    {
        gameView.mainView.SetActiveRecursively(vis);
    }

    public void EndStartAnim()
    {
        ShowGameUI(true);
        gameView.animShow.SetActiveRecursively(false);
        SetPlayWin();
    }

    public void ShowStartAnim()
    {
        // Names are indexed by GlobalData.PitchIdx - 1, so PitchIdx must be 1 to 4: pitch 2 shows
        // the second name and pitch 4 the last.
        string[] s = { "Weststeel Factory", "Highland Arena", "Weststeel Factory-SP", "Highland Arena-SP" };
        int i = GlobalData.PitchIdx - 1;
        gameView.animLabel.text = s[i];
        
        gameView.animShow.SetActiveRecursively(true);
        
        gameView.animItemTweener.PlayForward();
    }
    #endregion

    /// <summary>
    /// Reapplies the boost value cached by OnBoostValueChange, since updates arriving while the
    /// main HUD is inactive are not drawn.
    /// </summary>
    void SetPlayWin()
    {
        gameView.SetBoostValue(lastBoostNum);
    }

    protected override void Register()
    {
        gameView = (GameWinView)view;

        UIEventListener.Get(gameView.changeCamBt).onClick += ChangeCamera;

        UIEventListener.Get(gameView.boostBt).onPress += Boost;

        UIEventListener.Get(gameView.propBt).onClick += UseProp;
        UIEventListener.Get(gameView.propBt).onPress += TryUseProp;
        
        UIEventListener.Get(gameView.pauseBt).onClick += Pause;

        UIEventListener.Get(gameView.replayBg).onClick += StopReplay;

        GameSession session = GameManager.instance.gameSession;
        session.OnGameTimeChange += ShowLeftTime;
        session.OnScoresChange += SetScore;
    }

    #region replay
    public void StopReplay(GameObject go)
    {
        Singleton<Replay>.Instance.StopReplay();
    }

    public void ShowReplayView()
    {
        if (gameView.mainView.active)
            gameView.mainView.SetActiveRecursively(false);

        if (gameView.dieGo.active)
            gameView.dieGo.SetActiveRecursively(false);

        gameView.replayView.SetActiveRecursively(true);
    }

    public void StopReplayView()
    {
        gameView.mainView.SetActiveRecursively(true);
        SetPlayWin();

        gameView.replayView.SetActiveRecursively(false);
    }
    #endregion

    

    #region prop
    /// <summary>
    /// While the button is held, shows the aid for the held prop: a line for Missile and Claw, and
    /// a circle for Ice, Wave and Mine (Mine with the true flag); with no prop nothing shows.
    /// </summary>
    void TryUseProp(GameObject go, bool pressed)
    {
        if (currentProp == PropType.None)
            return;

        if (currentProp == PropType.Missile || currentProp == PropType.Claw)
        {
            Singleton<CarManager>.Instance.ShowLineBar(pressed);
        }
        else if (currentProp == PropType.Ice || currentProp == PropType.Wave)
        {
            Singleton<CarManager>.Instance.ShowPropCircle(false, pressed);
        }
        else if (currentProp == PropType.Mine)
        {
            Singleton<CarManager>.Instance.ShowPropCircle(true, pressed);
        }
    }

    void UseProp(GameObject go)
    {
        if (currentProp == PropType.None)
            return;

        bool success = Singleton<CarManager>.Instance.ClickPropBt();
    }

    /// <summary>
    /// The old prop's aid is switched off first so it is not left showing once the type changes.
    /// </summary>
    public void SetPropType(PropType type, int num = 1)
    {
        if (currentProp == PropType.Missile || currentProp == PropType.Claw)
        {
            Singleton<CarManager>.Instance.ShowLineBar(false);
        }
        else if (currentProp == PropType.Ice || currentProp == PropType.Wave)
        {
            Singleton<CarManager>.Instance.ShowPropCircle(false, false);
        }
        else if (currentProp == PropType.Mine)
        {
            Singleton<CarManager>.Instance.ShowPropCircle(true, false);
        }

        currentProp = type;
        gameView.SetPropIcon(type);

        // A count of 0 keeps the cooldown display; any positive count hides it and restarts the
        // prop animation.
        if (num > 0)
            DisableCD();
    }

    public void StartCD(float endTime, float timeCD)
    {
        gameView.normalPropBoard.enabled = true;
        gameView.propSpriteAnimation.StopShow();

        gameView.StartPropCD(timeCD, endTime);
    }

    public void DisableCD()
    {
        gameView.normalPropBoard.enabled = false;
        gameView.propSpriteAnimation.StartShow();
        gameView.propCD.enabled = false;
    }
    #endregion

    #region camera
    void ChangeCamera(GameObject go)
    {
        Singleton<CameraManager>.Instance.ChangeCameraType();
    }
    #endregion

    #region boost

    void Boost(GameObject go, bool isPressed)
    {
        // The pressed state goes into the shared event data before the event is sent, so listeners
        // read the current value.
        Singleton<EventManager>.Instance.eventData.IsBoostBtPressed = isPressed;
        Singleton<EventManager>.Instance.SendEvent(GameEvent.UI_BT_Boost);
    }

    #endregion

    void Pause(GameObject go)
    {
        UIManager.Instance.ChangeToNextWin(WindowName.PauseWin);
        Time.timeScale = 0;
    }

    /// <summary>
    /// Escape pauses only outside the tutorial and while the main HUD is active, so replay and the
    /// death overlay ignore it.
    /// </summary>
    public override void OnEscape()
    {
        if (TutorialManager.isInTut)
            return;

        if (gameView.mainView.active == false)
            return;
        Pause(null);
    }

    /// <summary>
    /// The cast truncates, e.g. 59.7 gives 59; the label changes only when that whole second
    /// differs, and the initial -1 forces the first update.
    /// </summary>
    public void ShowLeftTime(float leftTime)
    {
        int i = (int)leftTime;
        if (i != leftTime_int)
        {
            gameView.ShowLeftTime(i);
            leftTime_int = i;
        }
    }

    public void SetScore(TeamColor color, int score)
    {
        if (color == TeamColor.Blue)
            gameView.ShowBlueNum(score);
        else
            gameView.ShowRedNum(score);
    }

    public void ShowIce(bool isVisible)
    {
        gameView.iceTexture.enabled = isVisible;
    }

    public void ShowTimeStop(bool isVisible)
    {
        gameView.timeStopTexture.enabled = isVisible;
    }

    public void OnBoostValueChange(float playerBoostNum)
    {
        lastBoostNum = playerBoostNum;
        if (gameView.mainView.active == false)
            return;
        gameView.SetBoostValue(lastBoostNum);
    }

    #region 成为教程gamewin
    public void SetTut()
    {
        gameView.SetTut(false);
    }

    #endregion

    #region 显示开关
    public void ShowJoystic(bool vis)
    {
        gameView.joystic.SetVisible(vis);
    }
    
    public void ShowPropBt(bool vis)
    {
        gameView.propBt.SetActiveRecursively(vis);
    }

    public void ShowBoostBt(bool vis)
    {
        gameView.boostBt.SetActiveRecursively(vis);
    }
    #endregion

    public void ShowUIState(GameStateEvent e)
    {
        gameView.ShowUIState(e);
    }

    public void GameOver(bool win)
    {
        gameView.GameOver(win);
    }

    #region match session event
    /// <summary>
    /// Repeated values are ignored; the initial -1 lets the first call through.
    /// </summary>
    public void ShowStopTime(int t)
    {
        if (lastShowStopTime == t)
            return;
        lastShowStopTime = t;

        gameView.ShowStopTime(t);
    }

    public void ShowShootRedGoalTip(bool vis)
    {
        gameView.shootRedGoalTips.enabled = vis;
    }

    /// <summary>
    /// Swaps the main HUD for the death overlay and starts the revive countdown on this window's
    /// GameObject.
    /// </summary>
    public void ShowCarDie(float t)
    {
        gameView.dieGo.SetActiveRecursively(true);
        gameView.mainView.SetActiveRecursively(false);

        gameView.reviveCountDown.StartShow(this.gameObject, t);
    }

    /// <summary>
    /// Returns early when the overlay is already gone, e.g. after ShowReplayView hid it, so the
    /// main HUD is not turned back on during a replay.
    /// </summary>
    public void EndCarDie()
    {
        if (gameView.dieGo.active == false)
            return;

        gameView.dieGo.SetActiveRecursively(false);
        gameView.mainView.SetActiveRecursively(true);
    }
    #endregion
}
