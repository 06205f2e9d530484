/*
 * Handles the exit dialog: Show passes the current activity to the exit method of an Android
 * bridge class and hides the dialog at once. The buttons quit the app, close the dialog or open
 * more games. A 0.2 second poll moves the dialog's two blocks between two layouts when a small
 * full-screen ad appears or disappears.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ExitWin : WindowBase
{
    public bool showingAD = false;
    internal ExitView gameView;
    /// <summary>
    /// One instance is reused by every pass of the polling loop.
    /// </summary>
    WaitForSeconds wait02s = new WaitForSeconds(0.2f);

    public override void Show()
    {
        AndroidJavaObject obj = new AndroidJavaClass("org.roid.sharp.ILBridge");
        obj.CallStatic("exit", new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity"));
   
        Hide();
    }

    public override void Hide()
    {
        // Hiding also closes a small full-screen ad and ends any running coroutine, including the
        // poll.
        base.Hide();

        if (Platform.IsFullScreenSmallShowing())
            Platform.HideFullScreenSmall();

        StopAllCoroutines();
    }

    IEnumerator CheckUpdate_Seq()
    {
        while (true)
        {
            CheckUpdate();
            yield return wait02s;
        }
    }
    
    protected override void Register()
    {
        base.Register();

        gameView = (ExitView)view;
        UIEventListener.Get(gameView.yesBt).onClick += YesBtOnClick;
        UIEventListener.Get(gameView.noBt).onClick += NoBtOnClick;
        UIEventListener.Get(gameView.moreGameBt).onClick += MoregameBtOnClick;
    }
   
    void CheckUpdate()
    {
        // showingAD remembers the last state seen, so the layout moves only when the ad appears or
        // goes away.
        if (!showingAD && Platform.IsFullScreenSmallShowing())
        {
            showingAD = true;
            ShowWithAd();
        }
        if (showingAD && !Platform.IsFullScreenSmallShowing())
        {
            showingAD = false;
            ShowWithoutAd();
        }
    }

    void ShowWithAd()
    {
        gameView.upObj.localPosition = new Vector3(0, 205, 0);
        gameView.lowerObj.localPosition = new Vector3(0, -185, 0);
    }

    void ShowWithoutAd()
    {
        gameView.upObj.localPosition = new Vector3(0, 80, 0);
        gameView.lowerObj.localPosition = new Vector3(0, -50, 0);
    }
    
    public void YesBtOnClick(GameObject go)
    {
        Application.Quit();
    }

    public void NoBtOnClick(GameObject go)
    {
        Hide();
    }

    public void MoregameBtOnClick(GameObject go)
    {
        Platform.ShowMoreGames();
    }
}
