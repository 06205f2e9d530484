/*
 * Runs the tutorial's scripted dialogue and its button-highlight overlay. ShowDialog picks a
 * segment of dialog through dialogMap. _ShowDialog shows one line with the portrait chosen by
 * npcIndex. Each click on bgCollider calls NextDialog, which steps on until the segment's end,
 * then hides the panel and calls TutorialManager.FinishedShowDialog. HighLightBt moves a window
 * button under showPanel and places the hand beside it, and FinishedClick puts the button back and
 * reports to TutorialManager too. FinishedClick depends on target and showPanel as HighLightBt
 * left them, so it must follow a HighLightBt call.
 */
using UnityEngine;

public class NPCDialog : MonoBehaviour
{
	/// <summary>
	/// These four ids are extra HighLightBt cases. They sit far above the step numbers 1 to 12 so
	/// the two sets of switch values cannot collide.
	/// </summary>
	public const int Game_Win_PropBT = 10003;
	public const int Game_Win_BoostBT = 10004;
	public const int Result_Win_NextBT = 10005;
	public const int LevelResult_Win_NextBT = 10006;
	/// <summary>
	/// Indexed together with npcIndex, so both arrays must keep the same length (24 entries each)
	/// and the same order. Each segment is a run of consecutive entries, so inserting a line shifts
	/// every later segment start in dialogMap.
	/// </summary>
	private string[] dialog = new string[]
	{
		"Hey, brave stranger!",
		"We're both your teammates and Welcome to death with us! Ha ha ha",
		"Less of your nonsense... Just teach him the basic operations so we probably won't die so fast.",
		"(Whisper)I don't like him, but he's right. DRAG THE BUTTON AND MOVE YOUR CAR to that area first.",
		"Hold on, the opponent car is coming. It's a good chance to kill him. TAP WEAPON BUTTON to shoot him with rocket-bomb.",
		"Nice! I know you can do it!  RUSH to the ball and hit it to the goal!",
		"Good job bro! It's a good start!",
		"Yeah, maybe we can die later. Let's go to the garage and try something different.",
		"We should get something a symbol for our team. Here is all the money for both of us,we can afford the cheapest.",
		"Now,everything is ready. We are going to do it.",
		"I'm scard and I'm going to cry...",
		"Knock it off. The black god Martin will catch you.",
		"Ha ha ha,I will catch him first! Good luck to us!",
		"This is your level. You can upgrade level by finish match. The higher your level the stronger you will be.",
		"Yeah, the stronger you will be!",
		"Welcome to the vegas!",
		"This is a magic machine, you can win everything include cars,tires,propellers,decoration,weapons and other thing rare. ",
		"It cost 1 coin a times!",
		"这是另一个竞争规则。地上有9个球，进球多的球队获胜。",
		"哇，我喜欢这个游戏!我会把9个球全部得分!",
		"这是另一个竞争规则。",
		"在比赛中没有球，你所要做的就是活到最后或者杀死所有的对手。",
		"蓝色的电网将迫使你在较小的场地击球。",
		"我不知道是哪个白痴定的规矩，但我恨他!"
	};
	/// <summary>
	/// A value of 1 shows npcs[0] for the matching dialog line, and any other value shows npcs[1].
	/// </summary>
	private int[] npcIndex = new int[]
	{
		1,
		1,
		2,
		1,
		2,
		1,
		1,
		2,
		2,
		2,
		1,
		2,
		1,
		2,
		1,
		1,
		1,
		1,
		2,
		1,
		2,
		2,
		2,
		1
	};
	public UILabel dialogContent;
	public UITexture[] npcs;
	public GameObject content;
	public GameObject bgCollider;
	public Transform showPanel;
	public UISprite hand;
	public UISprite showBg;
	public UISprite tipBg;
	public UILabel tipLabel;
	private int dialogIdx;
	private int currentIdx;
	/// <summary>
	/// This is an exclusive end. NextDialog hides the panel when currentIdx reaches it.
	/// </summary>
	private int dialogEndIdx;
	private int[] dialogMap = new int[]
	{
		0,
		4,
		5,
		6,
		9,
		13,
		15,
		18,
		20
	};
	private int currentShowIdx;
	/// <summary>
	/// The button currently highlighted. FinishedClick reparents and unhooks this same transform.
	/// </summary>
	private Transform target;
	private void Awake()
	{
		// Registered once. Every click on the background advances the dialogue, even when no
		// segment is showing.
		UIEventListener.Get(this.bgCollider).onClick += new UIEventListener.VoidDelegate(this.NextDialog);
	}
	/// <summary>
	/// idx is 1-based. A value of 0, or one above dialogMap.Length, indexes outside dialogMap and
	/// throws.
	/// </summary>
	public void ShowDialog(int idx)
	{
		this.currentIdx = this.dialogMap[idx - 1];
		// The last segment has no following start index, so its end is the dialog length.
		if (idx == this.dialogMap.Length)
		{
			this.dialogEndIdx = this.dialog.Length;
		}
		else
		{
			this.dialogEndIdx = this.dialogMap[idx];
		}
		this._ShowDialog();
	}
	private void _ShowDialog()
	{
		// The label's active flag is used to tell whether the content tree is hidden, so the tree
		// is re-activated only when needed.
		if (!this.dialogContent.gameObject.active)
		{
			this.content.SetActiveRecursively(true);
		}
		this.dialogContent.text = this.dialog[this.currentIdx];
		// Resetting the typewriter makes the new text type out from its first character instead of
		// appearing in full.
		this.dialogContent.GetComponent<TypewriterEffect>().Reset();
		if (this.npcIndex[this.currentIdx] == 1)
		{
			this.npcs[0].enabled = true;
			this.npcs[1].enabled = false;
			return;
		}
		this.npcs[0].enabled = false;
		this.npcs[1].enabled = true;
	}
	public void HideDialog()
	{
		this.content.SetActiveRecursively(false);
	}
	public void NextDialog(GameObject go)
	{
		this.currentIdx++;
		if (this.currentIdx == this.dialogEndIdx)
		{
			this.HideDialog();
			Singleton<TutorialManager>.Instance.FinishedShowDialog();
			return;
		}
		this._ShowDialog();
	}
	public void ShowTips(string content)
	{
		// The chained assignment turns on the label and its background together. ShowTips and
		// HideTips always switch both as a pair.
		bool enabled = this.tipLabel.enabled = true;
		bool enabled2 = enabled;
		this.tipBg.enabled = enabled2;
		this.tipLabel.text = content;
	}
	public void HideTips()
	{
		bool enabled = this.tipLabel.enabled = false;
		bool enabled2 = enabled;
		this.tipBg.enabled = enabled2;
	}
	/// <summary>
	/// num is the hand's x offset (30) and num2 its y offset (starting at -60). Some cases shift
	/// num2, so case 9 places the hand 45 below the button and case 2 places it 80 below. Cases 5
	/// and 8 also write tutorialState (3 and 4). An idx with no case keeps the previous target.
	/// </summary>
	public void HighLightBt(int idx)
	{
		this.currentShowIdx = idx;
		float num = 30f;
		float num2 = -60f;
		switch (idx)
		{
		case 1:
		{
			MainWinView mainWinView = (MainWinView)Singleton<UIManager>.Instance.GetWindowByName(WindowName.MainWin).view;
			this.target = mainWinView.garageBt.transform;
			break;
		}
		case 2:
		{
			num2 -= 20f;
			GarageView garageView = (GarageView)Singleton<UIManager>.Instance.GetWindowByName(WindowName.GarageWin).view;
			this.target = garageView.smallBt[3].transform;
			break;
		}
		case 3:
		{
			GarageView garageView2 = (GarageView)Singleton<UIManager>.Instance.GetWindowByName(WindowName.GarageWin).view;
			this.target = garageView2.content[3].GetComponent<ShopItemsCollect>().carItems[0].transform;
			break;
		}
		case 4:
		{
			GarageView garageView3 = (GarageView)Singleton<UIManager>.Instance.GetWindowByName(WindowName.GarageWin).view;
			this.target = garageView3.buyBt.transform;
			num2 += 5f;
			break;
		}
		case 5:
		{
			Singleton<GameDataManager>.Instance.playerData.tutorialState = 3;
			GarageView garageView4 = (GarageView)Singleton<UIManager>.Instance.GetWindowByName(WindowName.GarageWin).view;
			this.target = garageView4.matchBt.transform;
			break;
		}
		case 6:
		{
			MainWinView mainWinView2 = (MainWinView)Singleton<UIManager>.Instance.GetWindowByName(WindowName.MainWin).view;
			this.target = mainWinView2.storyMode.transform;
			break;
		}
		case 7:
		{
			StoryModeChapterView storyModeChapterView = (StoryModeChapterView)Singleton<UIManager>.Instance.GetWindowByName(WindowName.StoryModeChapterWin).view;
			this.target = storyModeChapterView.chapterItems[0].transform;
			break;
		}
		case 8:
		{
			StoryModeLevelView storyModeLevelView = (StoryModeLevelView)Singleton<UIManager>.Instance.GetWindowByName(WindowName.StoryModeLevelWin).view;
			this.target = storyModeLevelView.levelItems[1].transform;
			Singleton<GameDataManager>.Instance.playerData.tutorialState = 4;
			break;
		}
		case 9:
		{
			StoryModeInfoView storyModeInfoView = (StoryModeInfoView)Singleton<UIManager>.Instance.GetWindowByName(WindowName.StoryModeInfoWin).view;
			this.target = storyModeInfoView.nextBt.transform;
			num2 += 15f;
			break;
		}
		case 10:
		{
			StoryModeInfoView storyModeInfoView2 = (StoryModeInfoView)Singleton<UIManager>.Instance.GetWindowByName(WindowName.StoryModeInfoWin).view;
			this.target = storyModeInfoView2.selectWeapon.transform;
			break;
		}
		case 11:
		{
			SelectWeaponView selectWeaponView = (SelectWeaponView)Singleton<UIManager>.Instance.GetWindowByName(WindowName.SelectWeapon).view;
			this.target = selectWeaponView.weaponItems[0].ownBt.transform;
			break;
		}
		case 12:
		{
			SelectWeaponView selectWeaponView2 = (SelectWeaponView)Singleton<UIManager>.Instance.GetWindowByName(WindowName.SelectWeapon).view;
			this.target = selectWeaponView2.closeBt.transform;
			// Only this step resets the scale of the hand's parent to one.
			this.hand.transform.parent.localScale = Vector3.one;
			break;
		}
		case Game_Win_PropBT:
		{
			GameWinView gameWinView = (GameWinView)Singleton<UIManager>.Instance.GetWindowByName(WindowName.GameWin).view;
			this.target = gameWinView.propBt.transform;
			break;
		}
		case Game_Win_BoostBT:
		{
			GameWinView gameWinView2 = (GameWinView)Singleton<UIManager>.Instance.GetWindowByName(WindowName.GameWin).view;
			this.target = gameWinView2.boostBt.transform;
			break;
		}
		case Result_Win_NextBT:
		{
			ResultWinView resultWinView = (ResultWinView)Singleton<UIManager>.Instance.GetWindowByName(WindowName.ResultWin).view;
			this.target = resultWinView.nextBt.transform;
			num2 += 20f;
			break;
		}
		case LevelResult_Win_NextBT:
		{
			LevelResultView levelResultView = (LevelResultView)Singleton<UIManager>.Instance.GetWindowByName(WindowName.LevelResultWin).view;
			this.target = levelResultView.nextBt.transform;
			num2 += 20f;
			break;
		}
		}
		// showPanel first takes the button's original parent, and then the button moves inside
		// showPanel. FinishedClick reads showPanel.parent to find where to return the button, so
		// this order must stay.
		this.showPanel.parent = this.target.transform.parent;
		this.target.parent = this.showPanel;
		// Read after the reparenting, so the position is relative to showPanel. The offsets are
		// added to it before moving the hand.
		Vector3 localPosition = this.target.transform.localPosition;
		localPosition.y += num2;
		localPosition.x += num;
		this.hand.transform.localPosition = localPosition;
		// NGUI widgets use ParentHasChanged to re-find their panel after a parent change.
		// DontRequireReceiver keeps objects without that handler from logging errors.
		this.target.GetComponent<UIWidget>().BroadcastMessage("ParentHasChanged", SendMessageOptions.DontRequireReceiver);
		bool enabled = this.showBg.enabled = true;
		bool enabled2 = enabled;
		this.hand.enabled = enabled2;
		// The boost button (Game_Win_BoostBT) gets no click hook, so clicking it does not run
		// FinishedClick.
		if (idx != 10004)
		{
			UIEventListener.Get(this.target.gameObject).onClick += new UIEventListener.VoidDelegate(this.FinishedClick);
		}
	}
	/// <summary>
	/// Reverses HighLightBt. The button returns to its original parent, and showPanel returns under
	/// this object with unit scale. The click hook is removed so later clicks on the button do not
	/// report again. The overlay is then hidden and TutorialManager is told the step is done.
	/// </summary>
	public void FinishedClick(GameObject go)
	{
		Transform parent = this.showPanel.parent;
		this.target.parent = parent;
		this.target.GetComponent<UIWidget>().BroadcastMessage("ParentHasChanged", SendMessageOptions.DontRequireReceiver);
		this.showPanel.parent = base.transform;
		this.showPanel.localScale = Vector3.one;
		UIEventListener.Get(this.target.gameObject).onClick -= new UIEventListener.VoidDelegate(this.FinishedClick);
		bool enabled = this.showBg.enabled = false;
		bool enabled2 = enabled;
		this.hand.enabled = enabled2;
		this.showPanel.gameObject.SetActiveRecursively(true);
		Singleton<TutorialManager>.Instance.FinishedShowDialog();
	}
}
