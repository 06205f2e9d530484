/// <summary>
/// Shows the levels of one story-mode chapter. StoryModeLevelWin reads the static chapterIdx on
/// every Show and numbers the level items from chapterIdx*5. It sets the logo, title and background
/// through StoryModeLevelView and shows the star box in one of three states. Clicking the unclaimed
/// box marks it claimed, adds coins and wheelCoin, shows the Reward popup taken from rewardItem's
/// first child, and redraws the box. Back and escape both switch to the chapter list window.
/// </summary>
public class StoryModeLevelView : WindowView
{
	public UnityEngine.GameObject backBt;
	public LevelItem[] levelItems;
	public UILabel chapterTxt;
	public UILabel titleTxt;
	public UISprite logo;
	public UISprite lightSprite;
	public UILabel starNumLabel;
	public UISprite[] boxSprite;
	public UnityEngine.Transform rewardItem;
	public UISprite bgItem;
	private string[] chapterSprite;
	private Reward reward;
	public StoryModeLevelView()
	{
		this.chapterSprite = new string[]
		{
			"chapter1",
			"chapter2_9",
			"chapter10"
		}
;
	}
	/// <summary>
	/// Lazily takes the Reward from rewardItem's first child and caches it. Later calls return the
	/// same instance.
	/// </summary>
	public Reward GetRewardWin()
	{
		UnityEngine.Debug.Log("!! StoryModeLevelView GetRewardWin ===========");
		if (this.reward != null)
		{
			return this.reward;
		}
		this.reward = this.rewardItem.GetChild(0).GetComponent<Reward>();
		return this.reward;
	}
	public override void Show()
	{
		base.Show();
		// Unity's Object-to-bool check is false until GetRewardWin has cached a popup. Once
		// cached, a popup left open from an earlier visit is hidden.
		if (this.reward)
		{
			this.reward.gameObject.SetActiveRecursively(false);
		}
	}
	public override void Hide()
	{
		UnityEngine.Debug.Log("!! StoryModeLevelView Hide ===========");
		// Moves the clip offset into the scroll view's position and zeroes the offset. For
		// example, a position of -200 with an offset of 200 becomes 0 and 0, so the next visit
		// starts unscrolled.
		UIScrollView iScrollView = base.GetComponentInChildren<UIScrollView>();
		if (iScrollView)
		{
			UnityEngine.Vector2 clipOffset = iScrollView.panel.clipOffset;
			float x = clipOffset.x;
			UnityEngine.Vector3 transformPos = iScrollView.transform.localPosition;
			transformPos.x += x;
			iScrollView.transform.localPosition = transformPos;
			clipOffset.x = 0f;
			iScrollView.panel.clipOffset = clipOffset;
		}
		base.Hide();
	}
	/// <summary>
	/// Chapter 0 gets the first background and chapters 1 to 8 the second. Chapter 9, and anything
	/// above it, gets the third.
	/// </summary>
	public void ShowChapterBg(int chapterIdx)
	{
		UnityEngine.Debug.Log("!! StoryModeLevelView ShowChapterBg =================" + chapterIdx);
		if (chapterIdx == 0)
		{
			this.bgItem.spriteName = this.chapterSprite[0];
			return;
		}
		if (chapterIdx < 9)
		{
			this.bgItem.spriteName = this.chapterSprite[1];
			return;
		}
		this.bgItem.spriteName = this.chapterSprite[2];
	}
	private void Start()
	{
		UnityEngine.Debug.Log("!! StoryModeLevelView Start =================" + this.titleTxt);
		this.backBt.GetComponentInChildren<UILabel>().text = "返回";
	}
}
public class StoryModeLevelWin : WindowBase
{
	/// <summary>
	/// 0-based chapter shared by Show, SetBox and OpenBox. It must hold the wanted chapter before
	/// Show runs.
	/// </summary>
	public static int chapterIdx;
	internal StoryModeLevelView gameView;
	static StoryModeLevelWin()
	{
		StoryModeLevelWin.chapterIdx = 0;
	}
	protected override void Register()
	{
		base.Register();
		this.gameView = (StoryModeLevelView)this.view;
		// Only boxSprite[1] gets a click handler, so only the unclaimed-box state can be clicked
		// to open.
		UIEventListener.Get(this.gameView.backBt).onClick += new UIEventListener.VoidDelegate(this.Back);
		UIEventListener.Get(this.gameView.boxSprite[1].gameObject).onClick += new UIEventListener.VoidDelegate(this.OpenBox);
	}
	public override void Show()
	{
		UnityEngine.Debug.Log("!! StoryModeLevelWin Show ======");
		base.Show();
		int chapterIdx = StoryModeLevelWin.chapterIdx;
		for (int i = 0; i < this.gameView.levelItems.Length; i++)
		{
			// Levels are numbered with a stride of 5 per chapter. For example, chapter 2's items
			// start at level 10.
			this.gameView.levelItems[i].Init(chapterIdx * 5 + i);
		}
		// Chapters 0 and 9 hide the logo and light. The others use a sprite named by the 1-based
		// chapter number, so chapterIdx 3 uses sprite 4.
		if (chapterIdx == 0 || chapterIdx == 9)
		{
			this.gameView.logo.enabled = false;
			this.gameView.lightSprite.enabled = false;
		}
		else
		{
			this.gameView.logo.spriteName = (chapterIdx + 1).ToString();
			this.gameView.logo.enabled = true;
			this.gameView.lightSprite.enabled = true;
		}
		this.gameView.chapterTxt.text = "第 " + (chapterIdx + 1).ToString() + "章";
		// chapterData is indexed by the same 0-based chapter, so it needs an entry for every
		// reachable chapterIdx.
		this.gameView.titleTxt.text = CSVData.instance.chapterData[chapterIdx].title;
		this.gameView.ShowChapterBg(StoryModeLevelWin.chapterIdx);
		this.SetBox();
		this.gameView.GetRewardWin();
		// Asks the Java side for getMediaFlag through AndroidJavaClass. When the result is
		// nonzero, it calls mediaLoadBanner with false.
		if (new UnityEngine.AndroidJavaClass("org.roid.sharp.ILBridge").CallStatic<int>("getMediaFlag", new System.Object[0]) != 0)
		{
			new UnityEngine.AndroidJavaClass("org.roid.sharp.ILBridge").CallStatic("mediaLoadBanner", new System.Object[]
			{
				false
			});
		}
	}
	/// <summary>
	/// Enables exactly one of three box sprites. Under 15 stars shows boxSprite[0]. At 15 or more,
	/// a claimed box shows boxSprite[2] and an unclaimed one shows boxSprite[1]. For example, 14
	/// stars shows boxSprite[0] whatever the claim flag says.
	/// </summary>
	private void SetBox()
	{
		int chapterIdx = StoryModeLevelWin.chapterIdx;
		int num = Singleton<GameDataManager>.Instance.playerData.chapterStar[chapterIdx];
		this.gameView.starNumLabel.text = num.ToString();
		if (num < 15)
		{
			this.gameView.boxSprite[0].enabled = true;
			this.gameView.boxSprite[1].enabled = false;
			this.gameView.boxSprite[2].enabled = false;
			return;
		}
		if (Singleton<GameDataManager>.Instance.playerData.hasGetChapterBox[chapterIdx])
		{
			this.gameView.boxSprite[2].enabled = true;
			this.gameView.boxSprite[1].enabled = false;
			this.gameView.boxSprite[0].enabled = false;
			return;
		}
		this.gameView.boxSprite[1].enabled = true;
		this.gameView.boxSprite[0].enabled = false;
		this.gameView.boxSprite[2].enabled = false;
	}
	private void OpenBox(UnityEngine.GameObject go)
	{
		int chapterIdx = StoryModeLevelWin.chapterIdx;
		// The claim flag guards against granting the box twice for the same chapter.
		if (Singleton<GameDataManager>.Instance.playerData.hasGetChapterBox[chapterIdx])
		{
			return;
		}
		// The popup shows fixed amounts that match the coin and wheelCoin additions below. Change
		// them together.
		this.gameView.GetRewardWin().ShowTwoReward("yingbi", "x3", "jinbi02", "x1000");
		Singleton<GameDataManager>.Instance.playerData.hasGetChapterBox[chapterIdx] = true;
		Singleton<GameDataManager>.Instance.CoinNum += 1000;
		Singleton<GameDataManager>.Instance.playerData.wheelCoin += 3;
		// Redrawing after the flag is set switches the box to the claimed sprite.
		this.SetBox();
		// Reports the 1-based chapter number through Platform.FlurryLogEventMap.
		Platform.FlurryLogEventMap("Story Mode", "Star_Box", (chapterIdx + 1).ToString());
	}
	public override void OnEscape()
	{
		UnityEngine.Debug.Log("!! StoryModeLevelWin OnEscape ==============");
		Singleton<UIManager>.Instance.ChangeToNextWin(WindowName.StoryModeChapterWin);
	}
	private void Back(UnityEngine.GameObject go)
	{
		Singleton<UIManager>.Instance.ChangeToNextWin(WindowName.StoryModeChapterWin);
	}
}
