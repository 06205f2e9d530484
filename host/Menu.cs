/*
 * Builds the menu scene in code and registers the prefabs the menu loads with
 * Engine.RegisterResource: window views, the tutorial dialog, eight cars, and their parts and
 * textures. RegisterPrefabs has to run before either scene is built, because it sets background,
 * which both scenes pass to their PrefabLoader. Managers and Windows are shared with the match
 * scene. View creates a bare view object and registers it under UI/<window name>, after which each
 * caller sets some fields by hand and lets Build.Fill make the rest.
 */
using System;
using UnityEngine;

namespace GameHost
{
	/// <summary>
	/// The menu scene UI and the prefabs the menu loads: window views, cars and their parts.
	/// </summary>
	static class Menu
	{
		/// <summary>
		/// Windows looks up each name as a type of the same name in the game assembly.
		/// </summary>
		static readonly WindowName[] windows =
		{
			WindowName.MainWin, WindowName.GarageWin, WindowName.DailyBonusWin, WindowName.LuckyWheelWin,
			WindowName.SaleWin, WindowName.AchievementWin, WindowName.SettingWin, WindowName.ExitWin,
			WindowName.QuickPlayWin, WindowName.StoryModeChapterWin, WindowName.StoryModeLevelWin,
			WindowName.StoryModeInfoWin, WindowName.SelectWeapon, WindowName.LeagueMenuWin,
			WindowName.ChampionShipWin, WindowName.ChampionShipInfoWin,
		};

		public static void BuildScene()
		{
			Managers();
			GameObject root = new GameObject("UIRoot");
			root.AddComponent<UIRoot>();
			root.AddComponent<PrefabLoader>().uiPrefab = background;
			GameObject cam = Build.Child(root, "Camera");
			cam.tag = "MainCamera";
			cam.AddComponent<Camera>();
			cam.AddComponent<UICamera>().enabled = false;
			// Build.Add gives this Animation an empty clip named after its object, here Camera.
			// UIScene receives the Animation as its mainCamera below.
			Animation garageMove = Build.Add<Animation>(cam);
			GameObject uiManager = Build.Child(root, "UIManager");
			uiManager.AddComponent<UIManager>();
			uiManager.AddComponent<UIInfo>();
			Build.Fill(Build.Child<VideoReward>(Build.Child(root, "VideoAds"), "VideoReward"));
			Windows(root, windows);

			UIScene scene = new GameObject("UIScene").AddComponent<UIScene>();
			scene.mainCamera = garageMove;
			scene.carRoot = Build.Child(scene.gameObject, "carRoot").transform;
			scene.carRotation = scene.carRoot.gameObject.AddComponent<CarRotation>();
			scene.moodBox = Build.Child(scene.gameObject, "moodBox");
			GameObject weapon = Build.Child(scene.moodBox, "weapon");
			weapon.AddComponent<Renderer>();
			weapon.AddComponent<LoadWeaponTexture>();
			// The mood box with its weapon renderer starts inactive, and so does the purchase
			// effect below.
			scene.moodBox.SetActive(false);
			scene.buyCarEffect = Build.Child(scene.gameObject, "buyCarEffect").AddComponent<ParticleSystem>();
			scene.buyCarEffect.gameObject.SetActive(false);

			new GameObject("VideoAdsManager").AddComponent<VideoAdsManager>();
		}

		/// <summary>
		/// The managers both scenes carry; GameDataManager first, as the others read its record.
		/// </summary>
		public static void Managers()
		{
			new GameObject("GameDataManager").AddComponent<GameDataManager>();
			// AddComponent on an active object runs the component's Awake at once, so these
			// managers wake in the order they are created.
			new GameObject("EventManager").AddComponent<EventManager>();
			new GameObject("AudioManager").AddComponent<AudioManager>();
			new GameObject("TutorialManager").AddComponent<TutorialManager>();
		}

		/// <summary>
		/// One object a window, carrying its WindowBase and its name; the view loads on first Show.
		/// </summary>
		public static void Windows(GameObject root, WindowName[] names)
		{
			// For MainWin, the object is named MainWin and carries the component of type MainWin;
			// winName stores the enum value itself.
			foreach (WindowName name in names)
			{
				GameObject go = Build.Child(root, name.ToString());
				// The type is found by the enum member's name alone, so the class must be a
				// top-level type with exactly that name in the game assembly.
				WindowBase win = (WindowBase)go.AddComponent(typeof(WindowBase).Assembly.GetType(name.ToString()));
				win.winName = name;
			}
		}

		/// <summary>
		/// A window's view prefab UI/&lt;name&gt;, carrying its view component.
		/// </summary>
		internal static T View<T>(WindowName name) where T : WindowView
		{
			// The view object has no parent and is registered under UI/ plus the enum name, for
			// example UI/GarageWin.
			T view = new GameObject(name.ToString()).AddComponent<T>();
			Engine.RegisterResource("UI/" + name, view.gameObject);
			return view;
		}

		/// <summary>
		/// Buttons that fire UIButton.onClick, each with a label showing its name.
		/// </summary>
		public static void Buttons(params GameObject[] buttons)
		{
			foreach (GameObject bt in buttons)
			{
				bt.AddComponent<UIButton>();
				// A sprite is added only when no widget is present; objects that Fill makes for
				// GameObject fields already carry a UISprite.
				if (bt.GetComponent<UIWidget>() == null)
					bt.AddComponent<UISprite>();
				// A label is added only to an object with no children, so a button that already
				// has its Label child keeps a single label.
				if (bt.transform.childCount == 0)
					Build.Child<UILabel>(bt, "Label").text = bt.name;
			}
		}

		/// <summary>
		/// The screen's background, which each scene's UI root loads under itself.
		/// </summary>
		internal static GameObject background;

		public static void RegisterPrefabs()
		{
			background = new GameObject("Background");
			background.AddComponent<UISprite>().spriteName = "background";
			// Fill makes each GameObject field with a UISprite, plus a Label child when the name
			// ends in Bt or Button. quickPlayBt therefore already has its label, so Buttons adds
			// only the UIButton. storyMode, league and moreGames have no children, so they also
			// get a label showing their name.
			MainWinView main = Build.Fill(View<MainWinView>(WindowName.MainWin));
			Buttons(main.quickPlayBt, main.storyMode, main.league, main.moreGames);
			Build.Fill(View<ExitView>(WindowName.ExitWin));
			Build.Fill(View<SettingView>(WindowName.SettingWin));
			Build.Fill(View<SaleView>(WindowName.SaleWin));
			Garage();
			DailyBonusView daily = View<DailyBonusView>(WindowName.DailyBonusWin);
			// rewardItem is set before Fill, so Fill keeps the popup built here.
			RewardPopup(daily.gameObject, out daily.rewardItem);
			Build.Fill(daily);
			foreach (DailyItem day in daily.dailyItems)
				Build.Add<UISprite>(day.claimedMark).spriteName = "claimed";
			LuckyWheel();
			NpcDialog();
			StoryMode();
			League();
			Build.Fill(View<AchievementView>(WindowName.AchievementWin));

			for (int i = 0; i < 8; i++)
				Car(i);
			// Part ids run from 1 to 10 for each of Wheel, Vent and Or, from Parts/Wheel1 to
			// Parts/Or10, matching the one-based item indexes used in Garage.
			for (int id = 1; id <= 10; id++)
				foreach (string part in new[] { "Wheel", "Vent", "Or" })
					Engine.RegisterResource("Parts/" + part + id, new GameObject(part + id));
			// Id 1 gives YanTexture/huoyan01 and WuQi/wuqi01, and id 10 gives YanTexture/huoyan010
			// and WuQi/wuqi10, since only the second path pads with ToString("00"). Each texture
			// is 1 by 1 and named after its path.
			for (int id = 1; id <= 10; id++)
				foreach (string path in new[] { "YanTexture/huoyan0" + id, "WuQi/wuqi" + id.ToString("00") })
					Engine.RegisterResource(path, new Texture2D(1, 1) { name = path });
		}

		/// <summary>
		/// UI/GarageWin: six tabs, each a ShopItemsCollect of one CarItemType with an item a part,
		/// and the arrows that step the preview.
		/// </summary>
		static void Garage()
		{
			GarageView garage = View<GarageView>(WindowName.GarageWin);
			// Tab 0 holds eight items, matching the eight cars RegisterPrefabs builds; each of the
			// other five tabs holds ten.
			int[] counts = { 8, 10, 10, 10, 10, 10 };
			garage.content = new GameObject[6];
			garage.itemsCollects = new ShopItemsCollect[6];
			for (int t = 0; t < 6; t++)
			{
				ShopItemsCollect tab = Build.Child<ShopItemsCollect>(garage.gameObject, "content" + t);
				// The tab index is cast straight to CarItemType, so the enum's order decides which
				// tab holds which kind of item.
				tab.itemType = (CarItemType)t;
				tab.carItems = new ShopItem[counts[t]];
				// Wheel, Vent and Or items are numbered from 1 to match the Parts ids, while the
				// other kinds are numbered from 0. On a wheel tab, item 0 gets idx 1 and item 9
				// gets idx 10.
				bool fromOne = tab.itemType == CarItemType.Wheel || tab.itemType == CarItemType.Vent || tab.itemType == CarItemType.Or;
				for (int i = 0; i < counts[t]; i++)
				{
					ShopItem item = Build.Child<ShopItem>(tab.gameObject, "carItems" + i);
					item.gameObject.AddComponent<UISprite>();
					item.itemType = tab.itemType;
					item.idx = fromOne ? i + 1 : i;
					// Child<ShopItem> has already filled state with the two entries from Build's
					// length table; the second entry gets a label.
					item.state[1].AddComponent<UILabel>();
					Build.Child(item.gameObject, "Selectd");
					tab.carItems[i] = item;
				}
				garage.content[t] = tab.gameObject;
				garage.itemsCollects[t] = tab;
			}
			// ShowItemInfo switches the label's parent: its own small info panel.
			garage.itemInfoLabel = Build.Child<UILabel>(Build.Child(garage.gameObject, "itemInfo"), "itemInfoLabel");
			Build.Fill(garage);
			GameObject left = Build.Child(garage.gameObject, "leftBt"), right = Build.Child(garage.gameObject, "rightBt");
			Buttons(left, right);
			left.GetComponent<UIButton>().onClick.Add(new EventDelegate(garage, "OnChangeLeft"));
			right.GetComponent<UIButton>().onClick.Add(new EventDelegate(garage, "OnChangeRight"));
		}

		/// <summary>
		/// UI/LuckyWheelWin: three prize slots 60 apart scrolling in the window, and the spin's video
		/// button.
		/// </summary>
		static void LuckyWheel()
		{
			LuckyWheelView wheel = View<LuckyWheelView>(WindowName.LuckyWheelWin);
			RewardPopup(wheel.gameObject, out wheel.rewardItem);
			wheel.items = new Transform[3];
			for (int i = 0; i < 3; i++)
			{
				wheel.items[i] = Build.Child<WheelItem>(wheel.gameObject, "items" + i).transform;
				// The three slots sit at y 0, -60 and -120 under the view.
				wheel.items[i].localPosition = new Vector3(0, -60 * i, 0);
			}
			wheel.lightObj = Build.Child(wheel.gameObject, "lightObj");
			Build.Add<TweenAlpha>(wheel.lightObj);
			Build.Fill(wheel);
			// Added after Fill, since no field names this button.
			Build.Child<VideoAdBtnOfSpin>(wheel.gameObject, "spinVideoBt");
		}

		/// <summary>
		/// Story mode's views: chapters, a chapter's levels, a level's info, the weapon choice.
		/// </summary>
		static void StoryMode()
		{
			StoryModeChapterView chapters = View<StoryModeChapterView>(WindowName.StoryModeChapterWin);
			// Each chapter is a single object carrying its own label, so chapterItems[i] and
			// chapterLabels[i] share one object.
			chapters.chapterItems = new GameObject[10];
			chapters.chapterLabels = new UILabel[10];
			for (int i = 0; i < 10; i++)
			{
				chapters.chapterItems[i] = Build.Child(chapters.gameObject, "chapterItems" + i);
				chapters.chapterLabels[i] = Build.Add<UILabel>(chapters.chapterItems[i]);
			}
			Build.Fill(chapters);
			StoryModeLevelView levels = View<StoryModeLevelView>(WindowName.StoryModeLevelWin);
			RewardPopup(levels.gameObject, out levels.rewardItem);
			Build.Fill(levels);
			// Fill has made five levelItems and three stars for each, both counts taken from
			// Build's length table, so they can be styled here.
			foreach (LevelItem level in levels.levelItems)
			{
				level.gameObject.AddComponent<UISprite>();
				level.lockSprite.spriteName = "lock";
				foreach (UISprite star in level.stars)
					star.spriteName = "star";
			}
			Build.Fill(View<StoryModeInfoView>(WindowName.StoryModeInfoWin));
			Build.Fill(View<SelectWeaponView>(WindowName.SelectWeapon));
		}

		/// <summary>
		/// The league's views: the cup menu with its free-gems video button and tab texts, the
		/// bracket with its reward and reset popups, and the coming match.
		/// </summary>
		static void League()
		{
			LeagueMenuView menu = Build.Fill(View<LeagueMenuView>(WindowName.LeagueMenuWin));
			// The video button and the tab labels are extra children added after the view is
			// filled, under the paths Container/VideoAdsBtn and Menu/Tw/TabN/Tween/Label for tabs
			// 1 and 2.
			VideoAdBtn video = Build.Child<VideoAdBtn>(Build.Child(menu.gameObject, "Container"), "VideoAdsBtn");
			video.rewardType = GlobalDefine.VideoAdsRewardType.Gem;
			Build.Child<UILabel>(video.gameObject, "LblFree");
			GameObject tabs = Build.Child(Build.Child(menu.gameObject, "Menu"), "Tw");
			for (int tab = 1; tab <= 2; tab++)
				Build.Child<UILabel>(Build.Child(Build.Child(tabs, "Tab" + tab), "Tween"), "Label");
			Build.Fill(View<ChampionShipView>(WindowName.ChampionShipWin));
			Build.Fill(View<ChampionShipInfoView>(WindowName.ChampionShipInfoWin));
		}

		/// <summary>
		/// Tut/NPC_Dialog: the tutorial's dialog box, its background tapped to go on, the highlight
		/// panel with its hand, and the tip.
		/// </summary>
		static void NpcDialog()
		{
			NPCDialog dialog = new GameObject("NPC_Dialog").AddComponent<NPCDialog>();
			dialog.content = Build.Child(dialog.gameObject, "content");
			dialog.bgCollider = Build.Child(dialog.content, "bgCollider");
			dialog.dialogContent = Build.Child<UILabel>(dialog.content, "dialogContent");
			dialog.dialogContent.gameObject.AddComponent<TypewriterEffect>();
			dialog.npcs = new UITexture[] { Build.Child<UITexture>(dialog.content, "npc0"), Build.Child<UITexture>(dialog.content, "npc1") };
			dialog.hand = Build.Child<UISprite>(Build.Child(dialog.gameObject, "handRoot"), "hand");
			dialog.hand.spriteName = "hand";
			// content, the label, the npcs and the hand are set before Fill; Fill then makes the
			// remaining fields, and the four named on the next line start disabled.
			Build.Fill(dialog);
			dialog.hand.enabled = dialog.showBg.enabled = dialog.tipBg.enabled = dialog.tipLabel.enabled = false;
			Engine.RegisterResource("Tut/NPC_Dialog", dialog.gameObject);

			TeamInfo teams = new GameObject("TeamInfo").AddComponent<TeamInfo>();
			// Three teams, each with a logo sprite on its own object and a name label as a child.
			teams.teams = new GameObject[3];
			teams.logos = new UISprite[3];
			teams.names = new UILabel[3];
			for (int i = 0; i < 3; i++)
			{
				teams.teams[i] = Build.Child(teams.gameObject, "team" + i);
				teams.logos[i] = teams.teams[i].AddComponent<UISprite>();
				teams.names[i] = Build.Child<UILabel>(teams.teams[i], "name");
			}
			Engine.RegisterResource("Tut/TeamInfo", teams.gameObject);
			Engine.RegisterResource("Tut/arrow", new GameObject("arrow"));
			GameObject marker = new GameObject("DiBiao");
			SphereCollider zone = marker.AddComponent<SphereCollider>();
			zone.radius = 4;
			zone.isTrigger = true;
			marker.AddComponent<DiBiao>();
			Engine.RegisterResource("DiBiao", marker);
		}

		/// <summary>
		/// A view's reward popup: the Reward under rewardItem, as the views look it up.
		/// </summary>
		static void RewardPopup(GameObject view, out Transform rewardItem)
		{
			// Build.Child fills the Reward's fields, whose two-entry arrays come from Build's
			// length table.
			rewardItem = Build.Child(view, "rewardItem").transform;
			Build.Child<Reward>(rewardItem.gameObject, "Reward");
		}

		/// <summary>
		/// Cars/Car0N: the car with its setup, engine, four wheels, part slots, flames and body.
		/// </summary>
		static void Car(int idx)
		{
			GameObject car = new GameObject("Car0" + (idx + 1));
			car.tag = "Car";
			car.layer = LayerMask.NameToLayer("Car");
			Rigidbody rb = car.AddComponent<Rigidbody>();
			// Mass grows by 20 per car: Car01 has a mass of 100 and Car08 a mass of 240.
			rb.mass = 100 + 20 * idx;
			// Freezing X and Z rotation keeps the car upright while it can still turn about Y.
			rb.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
			SphereCollider body = car.AddComponent<SphereCollider>();
			// Centred at y 1.5 with a radius of 1.5, the sphere's bottom touches the car's origin.
			body.center = new Vector3(0, 1.5f, 0);
			body.radius = 1.5f;

			RGKCar_Setup setup = car.AddComponent<RGKCar_Setup>();
			car.AddComponent<RGKCar_Engine>();
			setup.carIndex = idx;
			setup.carSize = idx >= 6 ? CarSize.Big : CarSize.Small;
			setup.Wheels = new RGKCar_Wheel[4];
			for (int i = 0; i < 4; i++)
			{
				setup.Wheels[i] = Build.Child(car, "Wheel" + i).AddComponent<RGKCar_Wheel>();
				// Even i is on the left (x -0.9) and odd i on the right (x 0.9); i 0 and 1 are at
				// the front (z 1.2), i 2 and 3 at the rear (z -1.2). Wheel2, for example, is rear
				// left.
				setup.Wheels[i].transform.localPosition = new Vector3(i % 2 == 0 ? -0.9f : 0.9f, 0.4f, i < 2 ? 1.2f : -1.2f);
			}
			setup.ventSlot = Build.Child(car, "Vent").transform;
			setup.ornamentSlot = Build.Child(car, "Ornament").transform;
			setup.engineFire = Build.Child(car, "EngineFire");
			setup.engineFire.AddComponent<Renderer>();
			setup.boostFire = Build.Child(car, "BoostFire");
			setup.boostFire.AddComponent<Renderer>();
			setup.boostFire.AddComponent<LoadFireTexture>();
			setup.skidMarks = Build.Child(car, "SkidMarks");
			setup.skidMarks.SetActive(false);
			setup.carHeadPos = Build.Child(car, "Head").transform;
			setup.carHeadPos.localPosition = new Vector3(0, 0.6f, 2);
			setup.centerOfMass = new Vector3(0, 0.5f, 0);

			GameObject bodyModel = Build.Child(car, "Body");
			bodyModel.AddComponent<Renderer>();
			bodyModel.AddComponent<SetCarMainColor>();
			bodyModel.AddComponent<SetCarColor>();
			bodyModel.AddComponent<ChangeCarDieTexture>().carDieTexture = new Texture2D(1, 1) { name = "wreck" };

			// What the match uses: health, weapons and the trigger that tells hits.
			car.AddComponent<CarHealth>();
			CarProps props = car.AddComponent<CarProps>();
			props.shieldPos = Build.Child(car, "ShieldPos").transform;
			props.missilePos = Build.Child(car, "MissilePos").transform;
			props.missilePos.localPosition = new Vector3(0, 1, 2.5f);
			GameObject trigger = Build.Child(car, "CarTrigger");
			trigger.layer = LayerMask.NameToLayer("CarTrigger");
			SphereCollider zone = trigger.AddComponent<SphereCollider>();
			zone.center = new Vector3(0, 1.5f, 0);
			// The trigger shares the body's centre but has a radius 0.3 larger, so it reaches 0.3
			// beyond the body's collider all round.
			zone.radius = 1.8f;
			zone.isTrigger = true;
			trigger.AddComponent<CarTrigger>();
			// Car03 and Car06 get three gear objects with Rotation; Car05 and Car08 get a Fan
			// object whose Rotation is handed to SetSpeed.
			if (idx == 2 || idx == 5)
			{
				CarGearRotation gears = car.AddComponent<CarGearRotation>();
				gears.rotation1 = Build.Child(car, "Gear1").AddComponent<Rotation>();
				gears.rotation2 = Build.Child(car, "Gear2").AddComponent<Rotation>();
				gears.rotation3 = Build.Child(car, "Gear3").AddComponent<Rotation>();
			}
			if (idx == 4 || idx == 7)
				car.AddComponent<SetSpeed>().rotation = Build.Child(car, "Fan").AddComponent<Rotation>();

			Engine.RegisterResource("Cars/Car0" + (idx + 1), car);
		}
	}
}
