/*
 * Keeps a registry of windows by name and tracks the window in front, routing show, pop-up, back
 * and switch requests through it. Windows must be added with AddWindow before they can be looked
 * up by name. ShowPopWin stacks a window above the current one by raising its depth, and
 * PopWinBack returns to the window beneath. ChangeToNextWin hides the current window and waits for
 * that to finish before showing the next. Escape is forwarded to the current window except during
 * a tutorial.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIManager : Singleton<UIManager>
{
    #region 成员变量

    internal UIInfo info;

    /// <summary>
    /// One window per name; AddWindow rejects a second entry, so the first one kept wins.
    /// </summary>
    private Dictionary<WindowName, WindowBase> windowMap = new Dictionary<WindowName, WindowBase>();

    internal WindowBase currentWin;

    #endregion

	void Awake()
	{
        info = FindObjectOfType(typeof(UIInfo)) as UIInfo ;
	}

    #region 成员方法

    public void AddWindow(WindowName winName, WindowBase winBase)
    {
        if (winBase == null)
        {
            Debug.LogError("[UIManager::AddWindow()] winBase is null! " + winName);
            return;
        }

        if (windowMap.ContainsKey(winName))
        {
            Debug.LogError("[UIManager::AddWindow()] ContainsKey! " + winName);
            return;
        }

        windowMap.Add(winName, winBase);
    }

    public WindowBase GetWindowByName(WindowName winName)
    {
        WindowBase win = null;

        // A missing name yields null after the log, and the name-based overloads pass that result
        // straight on.
        windowMap.TryGetValue(winName, out win);

        if (win == null)
        {
            Debug.LogError("[UIManager::GetWindowByName()] " + winName);
            return null;
        }

        return win;
    }

    public void DeleteWin(WindowName winName)
    {
        if (windowMap.ContainsKey(winName))
        {
            windowMap.Remove(winName);
        }
        else
        {
            Debug.LogError("[UIManager::DeleteWin()]  " + winName);
        }
    }

    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // The tutorial swallows Escape so it cannot close windows mid-step.
            if (TutorialManager.isInTut)
                return;
            if (currentWin)
            {
                currentWin.OnEscape();
            }
        }
    }

    public WindowBase ShowWin(WindowName winName)
    {
        Debug.LogError("ShowWin(): " + winName);
        WindowBase winBase = GetWindowByName(winName);

        ShowWin(winBase);
        return winBase;
    }

    public void ShowWin(WindowBase win)
    {
        // 避免关掉又打开
        if (win.isShowing)
        {
            return;
        }
        currentWin = win;
        win.Show();
    }

    public void ShowPopWin(WindowBase win, bool isSingle = true)
    {
        // 避免关掉又打开
        if (win.isShowing)
        {
            return;
        }

		// With isSingle, no pop-up opens while the current window has a callerWin set.
		if(isSingle && currentWin.callerWin)
		{
			return;
		}
        if(currentWin.isShowFeatureView)
        {
            Platform.HideFeatureView();
        }
        // The pop-up sits 10 above the window it covers: over depth 5 it gets 15, and a pop-up
        // over that gets 25.
        int temp = currentWin.view.depth;
        win.Show(currentWin);
        currentWin = win;
        currentWin.view.depth = temp + 10;
    }

    public void ShowPopWin(WindowName win, bool isSingle = true)
    {
        // 避免关掉又打开
        if (currentWin.winName == win)
        {
            return;
        }
        ShowPopWin(GetWindowByName(win), isSingle);
    }

    public void PopWinBack(WindowBase win)
    {
        // temp is the pop-up being closed; win becomes current again and is given the child that
        // returned.
        WindowBase temp = currentWin;
        currentWin = win;
        win.ChildWinBack(temp);
    }

    public void ChangeToNextWin(WindowBase nextWin)
    {
        StartCoroutine(ChangeWin(nextWin));
    }

    public void ChangeToNextWin(WindowName nextWin)
    {
        ChangeToNextWin(GetWindowByName(nextWin));
    }

    IEnumerator ChangeWin(WindowBase nextWin)
    {
        currentWin.Hide();

        // Waits one frame at a time, so the next window is shown only after the current one
        // reports it is no longer showing.
        while (currentWin.isShowing)
        {
            yield return null;
        }


        currentWin = nextWin;

        nextWin.Show();
    }

    public GameObject LoadUI(string path)
    {
        GameObject go = Resources.Load(path) as GameObject;
        // The loaded prefab is instantiated as a child of this object.
        return NGUITools.AddChild(this.gameObject, go);
    }

    #endregion


    /// <summary>
    /// The Window is MainWin
    /// </summary>
    /// <returns><c>true</c>, if in menu was ised, <c>false</c> otherwise.</returns>
    public bool IsInMenu()
    {
        if (currentWin != null)
        {
            foreach (var item in windowMap)
            {
                // Matches by reference against whichever entry was registered under MainWin.
                if (item.Value == currentWin && item.Key == WindowName.MainWin)
                {
                    return true;
                }
            }
        }
        
        return false;
    }

    /// <summary>
    /// The Window is GarageWin
    /// </summary>
    /// <returns><c>true</c>, if in garage, <c>false</c> otherwise.</returns>
    public bool IsInGarage()
    {
        if (currentWin != null)
        {
            foreach (var item in windowMap)
            {
                if (item.Value == currentWin && item.Key == WindowName.GarageWin)
                {
                    return true;
                }
            }
        }
        
        return false;
    }
}
