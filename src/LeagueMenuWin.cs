/*
 * Shows the league menu. It fills the two cup counters from saved player data and asks a static
 * Java bridge method whether to load a banner. It overwrites several label texts with localized
 * strings and routes clicks to the main window or the championship window. Register must run
 * before Show, because Show reads gameView, which Register takes from the base view. MenuClick
 * passes the chosen league to ChampionShipWin through its static type field before switching
 * windows.
 */
using UnityEngine;

public class LeagueMenuWin : WindowBase
{
	internal LeagueMenuView gameView;
	
	public override void Show ()
	{
		
		Debug.Log("!! LeagueMenuWin Show =====");
		base.Show ();
		// Each cup counter reads "x" plus the count, e.g. a cup1 of 3 is shown as "x3".
		PlayerData playerData = Singleton<GameDataManager>.Instance.playerData;
		gameView.cupsNum[0].text = "x" + playerData.cup1.ToString();
		gameView.cupsNum[1].text = "x" + playerData.cup2.ToString();
		
		int mediaFlag;
		// The static Java method returns an int flag, and any nonzero value requests a banner load
		// with the argument false. The AndroidJavaClass is disposed right after the calls to
		// release its Java reference.
		AndroidJavaClass jc = new AndroidJavaClass("org.roid.sharp.ILBridge");
		mediaFlag = jc.CallStatic<int>("getMediaFlag");
		if(mediaFlag!=0){
			jc.CallStatic("mediaLoadBanner",false);
		}
		jc.Dispose();
		
		// Each path is looked up once to test that it exists and again to set the text. When a
		// path is absent, that label keeps its prefab text.
		if(transform.Find("LeagueMenuWin(Clone)/Container/VideoAdsBtn/LblFree")){
			transform.Find("LeagueMenuWin(Clone)/Container/VideoAdsBtn/LblFree").GetComponentInChildren<UILabel>().text = "免费";
		}
		
		// The tab texts use NGUI color tags: [95C862] starts a colored run and [-] ends it, so the
		// experience values render in that color.
		if(transform.Find("LeagueMenuWin(Clone)/Menu/Tw/Tab1/Tween/Label")){
			transform.Find("LeagueMenuWin(Clone)/Menu/Tw/Tab1/Tween/Label").GetComponentInChildren<UILabel>().text = "由“黑人上帝马丁”创建的联盟。奴隶和奴隶主都可以参加游戏。赢者可以得到金钱和荣誉!\n奖励:\n第一名: [95C862]10 经验值[-] + 2000螺丝\n第二名:[95C862]8 经验值[-] + 1000螺丝\n第三名: [95C862]5 经验值[-] + 500螺丝";
		}
		
		if(transform.Find("LeagueMenuWin(Clone)/Menu/Tw/Tab2/Tween/Label")){
			transform.Find("LeagueMenuWin(Clone)/Menu/Tw/Tab2/Tween/Label").GetComponentInChildren<UILabel>().text = "这个血腥残忍的联盟通常是在某个未知的地方举行的。大多数参与者都是奴隶，陷入了僵局。他们为生存和自由赌上自己的生命!\n奖励:\n第一名: [95C862]10 经验值[-] + 2000螺丝\n第二名:[95C862]8 经验值[-] + 1000螺丝\n第三名: [95C862]5 经验值[-] + 500螺丝";
		}
	}

	protected override void Register ()
	{
		gameView = (LeagueMenuView)view;
		UIEventListener.Get(gameView.backBt).onClick += Back;
		UIEventListener.Get(gameView.menuButton[0]).onClick += MenuClick;
		UIEventListener.Get(gameView.menuButton[1]).onClick += MenuClick;
	}
	
	public override void OnEscape ()
	{
		Singleton<UIManager>.Instance.ChangeToNextWin(WindowName.MainWin);
	}
	
	void Back(GameObject go)
	{
		Singleton<UIManager>.Instance.ChangeToNextWin(WindowName.MainWin);
	}
	
	public void MenuClick(GameObject go)
	{		
		// Button 0 selects type 0, and any other sender, including menuButton[1], selects type 1.
		if (go == gameView.menuButton[0]){
			ChampionShipWin.type = 0;
		}
		else{
			ChampionShipWin.type = 1;
		}
		Singleton<UIManager>.Instance.ChangeToNextWin(WindowName.ChampionShipWin);
	}
	public void InfoBtClick(GameObject go)
	{
	}
	/// <summary>
	/// Recursively logs every descendant's name with its parent's name, depth first.
	/// </summary>
	private void OnShowChild(Transform parent)
	{
		for (int a = 0; a < parent.childCount; a++){
			Debug.Log("!!父对象的名字是" + parent.name + "子对象的名字是" + parent.GetChild(a).name);
			OnShowChild(parent.GetChild(a));
		}
	}
	private void OnShowText(Transform parent)
	{
		// Collects the active UILabel components in parent and its descendants, then logs each
		// one's parent name, own name and text.
		UILabel[] Label = parent.GetComponentsInChildren<UILabel>();
		for(int i = 0;i < Label.Length; i++){
			Debug.Log("!!字体父对象的名字是：" + Label[i].transform.parent.name + "字体的名字是：" + Label[i].transform.name + "字体是" + Label[i].text);
		}
	}
}
