/*
 * Drives the newbie tutorial as a state machine held in currentState. Callbacks from the dialog,
 * joystick, props, AI car and level advance it. Each step shows dialog text, highlights a button
 * or enables a control, and then sets the state that the next callback expects, so the callbacks
 * must arrive in the matching order. Values of 10000 and up mark steps that wait on a non-dialog
 * event, and 100 to 103 mark the one-off tips started by ShowTut. The static isInTut flag is set
 * while the tutorial runs and cleared when a sequence ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialManager: Singleton<TutorialManager>{
    /// <summary>
    /// Static, so other code can read it without the instance. ShowDialog and ShowTeam set it, and
    /// only the final cases of FinishedShowDialog clear it.
    /// </summary>
    internal static bool isInTut = false;
    private NPCDialog dialog;
    /// <summary>
    /// Starts at 0, which no FinishedShowDialog case handles.
    /// </summary>
    private int currentState;

    /// <summary>
    /// Loads the dialog UI only once. Later calls reuse it but still mark the tutorial as running.
    /// </summary>
    public void ShowDialog() {
        isInTut = true;
        if(dialog != null) {
            return;
        }
        GameObject go = Singleton<UIManager>.Instance.LoadUI("Tut/NPC_Dialog");
        dialog = go.GetComponent<NPCDialog>();
    }

    public void ShowTeam() {
        isInTut = true;
        Platform.FlurryLogEventMap("guide", "newbie", "1-choose team");
        // The loaded team panel is not stored here.
        GameObject go = Singleton<UIManager>.Instance.LoadUI("Tut/TeamInfo");
    }

    /// <summary>
    /// Maps a tip index to state 100+idx and dialog page 6+idx. For example, idx 2 gives state 102
    /// and page 8, and finishing that dialog sets hasTut[2].
    /// </summary>
    public void ShowTut(int idx) {
        ShowDialog();
        currentState = 100+idx;
        dialog.ShowDialog(6 + idx);
    }

    /// <summary>
    /// Runs when a dialog finishes, and the current state chooses the next step. States that are
    /// not listed, such as 2, 3, 5, 7 and 8, do nothing here and wait for the other callbacks.
    /// </summary>
    public void FinishedShowDialog() {
        switch (currentState) {
            case 1:// init
                dialog.ShowTips("Drag left button to move");
                GameManager.instance.gameWin.ShowJoystic(true);
                Singleton<CarManager>.Instance.playerController.StartCar();
                // State 10001 waits for FinishedMoveJoystic instead of another dialog.
                currentState = 10001;
                break;
            case 4:
                GameManager.instance.gameWin.ShowPropBt(true);
                dialog.ShowTips("Hold and launch the Missile");
                currentState = 5;
                break;
            case 6:
                Singleton<CarManager>.Instance.redTeamC[1].HideCar();
                GameManager.instance.gameWin.ShowJoystic(true);
                GameManager.instance.FinishedTut();
                Singleton<PitchManager>.Instance.pitchInfo.ChangeDoorToNormal(TeamColor.Red);
                // State 10002 also hands the next step to FinishedMoveJoystic, which then starts
                // the boost step.
                currentState = 10002;
                break;
            // Reached after AfterCloseRate. State 10006 is a resting state that ignores further
            // dialog callbacks.
            case (10000 + 5):
                //close Rate complete
                dialog.HighLightBt(10000 + 6);
                currentState = 10000 + 6;
                break;
            case (10000 + 6):
                break;
            // States 9 to 20 walk through the garage, with each finished dialog highlighting the
            // next button. Between 18 and 19 the chain passes through 10017 and 10018.
            case 9:
                dialog.HighLightBt(1);
                currentState = 10;
                break;
            case 10:
                dialog.HighLightBt(2);
                currentState = 11;
                break;
            case 11:
                Platform.FlurryLogEventMap("guide", "newbie", "8- enter  garage");
                dialog.HighLightBt(3);
                currentState = 12;
                break;
            case 12:
                dialog.HighLightBt(4);
                currentState = 13;
                break;
            case 13:
                // tutorialState 3 records this stage in the saved player data.
                Singleton<GameDataManager>.Instance.playerData.tutorialState = 3;
                dialog.ShowDialog(5);
                currentState = 14;
                break;
            case 14:
                Platform.FlurryLogEventMap("guide", "newbie", "9 - buy");
                currentState = 15;
                dialog.HighLightBt(5);
                break;
            case 15:
                dialog.HighLightBt(6);
                currentState = 16;
                break;
            case 16:
                dialog.HighLightBt(7);
                currentState = 17;
                // Sets the saved equipped weapon id to -1 at this step.
                Singleton<GameDataManager>.Instance.playerData.weaponID = -1;
                break;
            case 17:
                dialog.HighLightBt(8);
                currentState = 18;
                break;
            case 18:
                dialog.HighLightBt(10);
                currentState = 10000 + 17;
                break;
            case 10000 + 17:
                dialog.HighLightBt(11);
                currentState = 10000 + 18;
                break;
            case 10000 + 18:
                dialog.HighLightBt(12);
                currentState = 19;
                break;
            case 19:
                dialog.HighLightBt(9);
                currentState = 20;
                break;
            case 20:
                Platform.FlurryLogEventMap("guide", "newbie", "10- level 1");
                // Step 20 ends the garage sequence and clears isInTut, while currentState stays at
                // 20.
                isInTut = false;
                break;
            case 100:
                // Each one-off tip sets its hasTut flag in the player data when its dialog
                // finishes.
                Singleton<GameDataManager>.Instance.playerData.hasTut[0] = true;
                Platform.FlurryLogEventMap("guide", "newbie", "11-  level3");
                isInTut = false;
                break;
            case 101:
                Singleton<GameDataManager>.Instance.playerData.hasTut[1] = true;
                Platform.FlurryLogEventMap("guide", "newbie", "12-  level5");
                isInTut = false;
                break;
            case 102:
                Singleton<GameDataManager>.Instance.playerData.hasTut[2] = true;
                Platform.FlurryLogEventMap("guide", "newbie", "13-  info");
                isInTut = false;
                break;
            case 103:
                Singleton<GameDataManager>.Instance.playerData.hasTut[3] = true;
                Platform.FlurryLogEventMap("guide", "newbie", "14-  luckywheel");
                isInTut = false;
                break;
        }
    }

    /// <summary>
    /// Acts only in states 10001 and 10002, and ignores joystick completion in any other state.
    /// </summary>
    public void FinishedMoveJoystic() {
        if (currentState == 10001) {
            dialog.HideTips();
            currentState = 2;
        } else if (currentState == 10002) {
            // Pauses the game with timeScale 0 until StartSpeedUp sees state 7 and sets it back to
            // 1.
            Time.timeScale = 0;
            Singleton<CarManager>.Instance.playerController.TutInitFuel();
            GameManager.instance.gameWin.ShowBoostBt(true);
            dialog.ShowTips("Hold right button to speed up");
            currentState = 7;
            dialog.HighLightBt(10000 + 4);
        }
    }

    /// <summary>
    /// Starts the in-game tutorial by setting tutorialState 1 and entering state 1 with dialog page
    /// 1. It hides every red car, and every blue car except index 0.
    /// </summary>
    public void FinishedShowTeam() {
        GameManager.instance.InitTut();
        Singleton<GameDataManager>.Instance.playerData.tutorialState = 1;
        GameManager.instance.gameWin.SetTut();
        ShowDialog();
        currentState = 1;
        dialog.ShowDialog(1);
        for (int i = 0; i < Singleton<CarManager>.Instance.redTeamC.Length; i++) {
            Singleton<CarManager>.Instance.redTeamC[i].HideCar();
            if(i != 0) {
                Singleton<CarManager>.Instance.blueTeamC[i].HideCar();
            }
            
        }
        // Makes both goals solid; case 6 later returns the red door to normal.
        Singleton<PitchManager>.Instance.pitchInfo.ChangeDoorToSolid(TeamColor.Red);
        Singleton<PitchManager>.Instance.pitchInfo.ChangeDoorToSolid(TeamColor.Blue);

        Platform.FlurryLogEventMap("guide", "newbie", "3-enter game");
    }

    public void FinishedMove() {
        // Brings red car 1 back at a fixed spot and starts its scripted move. State 3 has no
        // dialog case, so FinishedAIMove is the callback that continues.
        Singleton<CarManager>.Instance.redTeam[1].position = new Vector3(-30,.3f,40);
        Singleton<CarManager>.Instance.redTeamC[1].ShowCar();
        Singleton<PitchManager>.Instance.SetBallPos();
        currentState = 3;
        Vector3 pos1 = Singleton<CarManager>.Instance.playerController.mTransform.position;
        Vector3 pos2 = new Vector3(0,0,15);
        // Turns the player car toward the point (0,0,15) with 0.4 as the argument, then stops it
        // so that only the AI car moves.
        Singleton<CarManager>.Instance.playerController.ChangeRotation(Quaternion.LookRotation(pos2-pos1),.4f);
        Singleton<CarManager>.Instance.playerController.StopCar();

        AICarController control = (AICarController) Singleton<CarManager>.Instance.redTeamC[1];
        control.StartTutMove();

        Platform.FlurryLogEventMap("guide", "newbie", "4-tutorial move");
        
    }

    public void FinishedAIMove() {
        currentState = 4;
        GameManager.instance.gameWin.ShowJoystic(false);
        // Turns the player car toward red car 1. State 4 lets the next finished dialog enable the
        // prop button.
        Vector3 pos1 = Singleton<CarManager>.Instance.playerController.mTransform.position;
        Vector3 pos2 = Singleton<CarManager>.Instance.redTeam[1].position;
        Singleton<CarManager>.Instance.playerController.ChangeRotation(Quaternion.LookRotation(pos2-pos1),.3f);
        dialog.ShowDialog(2);
        dialog.HighLightBt(10000 + 3);
    }

    public void FinishedProp() {
        dialog.HideTips();
        dialog.ShowDialog(3);
        currentState = 6;

        Platform.FlurryLogEventMap("guide", "newbie", "5-tutorial weapon");
    }

    public void StartSpeedUp() {
        // Acts only once in state 7, because the state then moves to 8 and later presses do
        // nothing.
        if (currentState == 7) {
            dialog.HideTips();
            dialog.FinishedClick(null);
            Time.timeScale = 1;
            currentState = 8;

            // Spawns a guide arrow from Resources at (0,0,90); this class does not keep a
            // reference to it.
            GameObject obj = Instantiate(Resources.Load("Tut/arrow")) as GameObject;
            obj.transform.position = new Vector3(0,0,90);
            GameManager.instance.gameWin.ShowShootRedGoalTip(true);

            Platform.FlurryLogEventMap("guide", "newbie", "6-tutorial rush");
        }
    }

    public void FinishedLevel() {
        GameManager.instance.gameWin.ShowShootRedGoalTip(false);
        Platform.FlurryLogEventMap("guide", "newbie", "7-game result");
        // tutorialState 2 also tells CheckIfGoaled that the level has ended.
        Singleton<GameDataManager>.Instance.playerData.tutorialState = 2;
    }

    /// <summary>
    /// Jumps straight to state 12, so finishing dialog page 4 highlights button 4 and continues the
    /// garage chain.
    /// </summary>
    public void ShowGarage() {
        currentState = 12;
        ShowDialog();
        dialog.ShowDialog(4);
    }

    public void HitTheBall() {
        StartCoroutine(CheckIfGoaled());
    }
    /// <summary>
    /// Two seconds after a hit, if tutorialState has not reached 2, the ball and the player car are
    /// reset so the player can try again.
    /// </summary>
    IEnumerator CheckIfGoaled() {
        yield return Yielder.GetWaitForSeconds(2f);
        if(Singleton<GameDataManager>.Instance.playerData.tutorialState != 2) {
            ResetState();
        }
    }

    void ResetState() {
        Singleton<PitchManager>.Instance.SetBallPos();
        Singleton<CarManager>.Instance.TutResetPlayerCar();
    }

    /// <summary>
    /// Called after the rating window closes. State 10005 makes the next finished dialog highlight
    /// button 10006.
    /// </summary>
    public void AfterCloseRate() {
        dialog.HighLightBt(10000 + 5);
        currentState = 10000 + 5;
    }
}
