/*
 * Builds the match scene in code and registers the prefabs a match loads with
 * Engine.RegisterResource: pitches, ball, weapons, pick-ups and window views. RegisterPrefabs must
 * run before BuildScene, because BuildScene hands the scene flagPrefab and Menu.background, and
 * both are created only during prefab registration. Views are assembled in two steps. First the
 * fields whose layout matters are set by hand; then Build.Fill runs, and it creates children only
 * for fields that are still unset. Reversing the order would leave Fill's default children in
 * place.
 */
using UnityEngine;

namespace GameHost
{
	/// <summary>
	/// The match scene Game and the prefabs a match loads: the pitches, the ball, the weapons and
	/// pick-ups, and the match's window views.
	/// </summary>
	static class Match
	{
		static readonly WindowName[] windows =
		{
			WindowName.GameWin, WindowName.HalfTimeWin, WindowName.PauseWin, WindowName.ResultWin, WindowName.LevelResultWin,
		};

		/// <summary>
		/// Set by RegisterPrefabs and read by BuildScene; before that it is null, and the scene's
		/// CarUIFlag would get no flag prefab.
		/// </summary>
		static Ref flagPrefab;

		public static void BuildScene()
		{
			Menu.Managers();
			GameObject root = new GameObject("UIRoot");
			root.AddComponent<UIRoot>();
			// Menu.background is set only by Menu.RegisterPrefabs, so the menu's prefabs must be
			// registered before this scene is built.
			root.AddComponent<PrefabLoader>().uiPrefab = Menu.background;
			// The UI's camera shows one unit a pixel.
			Camera uiCamera = Build.Add<Camera>(Build.Child(root, "UICamera"));
			uiCamera.orthographic = true;
			// Using half the screen height as the orthographic size makes the view Screen.height
			// units tall. At 720 pixels the size is 360, so one unit covers one pixel.
			uiCamera.orthographicSize = Screen.height / 2;
			uiCamera.gameObject.AddComponent<UICamera>();
			GameObject uiManager = Build.Child(root, "UIManager");
			uiManager.AddComponent<UIManager>();
			UIInfo info = uiManager.AddComponent<UIInfo>();
			// Build.Child fills CameraFade's own fields. Build's companion table also gives the
			// object a UISprite before CameraFade is added.
			info.cameraFade = Build.Child<CameraFade>(uiManager, "CameraFade");
			// Build.Add is used rather than Build.Child, so CarUIFlag's fields are not
			// auto-filled; its flag prefab and target arrow are wired by hand below.
			info.carUIFlag = Build.Add<CarUIFlag>(Build.Child(uiManager, "CarUIFlag"));
			info.carUIFlag.flagPrefab = flagPrefab;
			info.carUIFlag.targetArrow = Build.Child<TargetArrow>(info.carUIFlag.gameObject, "TargetArrow");
			Build.Add<UISprite>(info.carUIFlag.targetArrow.gameObject).spriteName = "arrow";
			info.carUIFlag.targetArrow.gameObject.SetActive(false);
			Build.Fill(Build.Child<VideoReward>(Build.Child(root, "VideoAds"), "VideoReward"));
			Menu.Windows(root, windows);

			GameObject cam = new GameObject("MainCamera");
			cam.tag = "MainCamera";
			cam.AddComponent<Camera>();
			// Four empty clips are registered under the names cam1 to cam4, so playing any of
			// those names finds a clip, though none has keyframes.
			Animation intro = cam.AddComponent<Animation>();
			for (int i = 1; i <= 4; i++)
				intro.AddClip(new AnimationClip(), "cam" + i);
			CameraManager camera = cam.AddComponent<CameraManager>();
			cam.AddComponent<CamSmoothFollow>();
			cam.AddComponent<CamLookBallFollow>();
			cam.AddComponent<CamLookAt>();
			CameraReplay replay = cam.AddComponent<CameraReplay>();
			// The replay bounds are created under the camera and then detached, so they stay fixed
			// in world space while the camera moves. They span x -60 to 60, y 5 to 40 and z -100
			// to 100, which encloses the 120 by 190 pitch.
			replay.minObj = Build.Child(cam, "min").transform;
			replay.minObj.parent = null;
			replay.minObj.position = new Vector3(-60, 5, -100);
			replay.maxObj = Build.Child(cam, "max").transform;
			replay.maxObj.parent = null;
			replay.maxObj.position = new Vector3(60, 40, 100);
			cam.AddComponent<CameraAnim>();
			GameObject side = new GameObject("PitchSideCamera");
			side.transform.position = new Vector3(100, 30, 0);
			side.AddComponent<Camera>().enabled = false;
			side.AddComponent<LookAtBall>();
			// The pitch-side view sits in a corner of the screen.
			UIViewport viewport = side.AddComponent<UIViewport>();
			// The corner markers are children of the UI root but are placed by world position, at
			// x -60 to -20 and y 10 to 40, a rectangle 40 wide and 30 high.
			viewport.topLeft = Build.Child(root, "viewTopLeft").transform;
			viewport.topLeft.position = new Vector3(-60, 40, 10);
			viewport.bottomRight = Build.Child(root, "viewBottomRight").transform;
			viewport.bottomRight.position = new Vector3(-20, 10, 10);

			GameManager game = new GameObject("GameManager").AddComponent<GameManager>();
			game.carCamera = camera;
			game.lineRender = Build.Child(game.gameObject, "AIDebugLine").AddComponent<LineRenderer>();
			game.lineRender.gameObject.SetActive(false);
			game.goalTimeCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(0.5f, 0.1f), new Keyframe(1, 1));
			new GameObject("CarManager").AddComponent<CarManager>();
			new GameObject("PitchManager").AddComponent<PitchManager>();
			new GameObject("PropsSystem").AddComponent<PropsSystem>();
			new GameObject("Replay").AddComponent<Replay>();
		}

		public static void RegisterPrefabs()
		{
			flagPrefab = Build.Fill(new GameObject("Flag").AddComponent<Ref>());
			GameWin();
			ResultWinView result = Menu.View<ResultWinView>(WindowName.ResultWin);
			// Build's length table has no entry for rows, so Fill would skip this array. The six
			// rows are built here, each with its MVP sprite named and hidden.
			result.rows = new Result_Data[6];
			for (int i = 0; i < 6; i++)
			{
				result.rows[i] = Build.Child<Result_Data>(result.gameObject, "rows" + i);
				result.rows[i].mvpSprite.spriteName = "mvp";
				result.rows[i].mvpSprite.enabled = false;
			}
			Build.Fill(result);
			Build.Child<VideoAdBtnOfResult>(result.gameObject, "doubleVideoBt");
			LevelResultView level = Menu.View<LevelResultView>(WindowName.LevelResultWin);
			// starBoom is set before Fill, so the field holds a particle object instead of the
			// sprite object Fill makes for GameObject fields.
			level.starBoom = Build.Child(level.gameObject, "starBoom");
			level.starBoom.AddComponent<ParticleSystem>();
			Build.Fill(level);
			Build.Fill(Menu.View<HalfTimeView>(WindowName.HalfTimeWin));
			Build.Fill(Menu.View<PauseView>(WindowName.PauseWin));
			QuickPlay();
			Pitch("Pitch01");
			Pitch("Pitch02");
			Ball();
			Weapons();
			Engine.RegisterResource("PropEffect/PropLine", new GameObject("PropLine").AddComponent<PropLine>().gameObject);
			Engine.RegisterResource("PropEffect/PropCircle", new GameObject("PropCircle").AddComponent<PropCircle>().gameObject);
			Engine.RegisterResource("Particle/baoza", new GameObject("baoza").AddComponent<FollowTarget>().gameObject);
		}

		/// <summary>
		/// UI/QuickPlayWin: the rules and arena pickers with their arrows.
		/// </summary>
		static void QuickPlay()
		{
			QuickPlayView view = Menu.View<QuickPlayView>(WindowName.QuickPlayWin);
			// The choices go into contentCandidate in this order, so index 0 is Football for the
			// rules and Weststeel Factory for the arenas.
			view.rulesBt = Picker<SelectRulesButton>(view.gameObject, "rulesBt", "Football", "Shot balls", "Death match");
			view.arenaBt = Picker<SelectArenaButton>(view.gameObject, "arenaBt", "Weststeel Factory", "Highland Arena", "Weststeel Factory-SP", "Highland Arena-SP");
			// The two pickers point at each other before Fill runs, so Fill leaves these links as
			// set.
			view.rulesBt.arenaBts = view.arenaBt;
			view.arenaBt.rulesBt = view.rulesBt;
			Build.Fill(view);
		}

		/// <summary>
		/// Builds a picker from a label for the current choice and left and right arrows whose
		/// clicks call LeftButtonClick and RightButtonClick on the picker by name. The arrows are
		/// new and have no children, so Menu.Buttons gives each a sprite and a label reading leftBt
		/// or rightBt.
		/// </summary>
		static T Picker<T>(GameObject parent, string name, params string[] choices) where T : SelectButtons
		{
			T picker = Build.Add<T>(Build.Child(parent, name));
			picker.contentCandidate = choices;
			picker.contentLabel = Build.Child<UILabel>(picker.gameObject, "contentLabel");
			GameObject left = Build.Child(picker.gameObject, "leftBt"), right = Build.Child(picker.gameObject, "rightBt");
			Menu.Buttons(left, right);
			left.GetComponent<UIButton>().onClick.Add(new EventDelegate(picker, "LeftButtonClick"));
			right.GetComponent<UIButton>().onClick.Add(new EventDelegate(picker, "RightButtonClick"));
			return picker;
		}

		/// <summary>
		/// UI/GameWin: the HUD, its controls under mainView (hidden during replays and deaths), the
		/// replay view, the intro and the revive countdown.
		/// </summary>
		static void GameWin()
		{
			GameWinView view = Menu.View<GameWinView>(WindowName.GameWin);
			GameObject go = view.gameObject;
			// The controls are parented under mainView, so hiding that one object hides the
			// joystick and all four buttons together.
			view.mainView = Build.Child(go, "mainView");
			view.joystic = Build.Child<JoystickController>(view.mainView, "joystic");
			view.boostBt = Build.Child(view.mainView, "boostBt");
			view.propBt = Build.Child(view.mainView, "propBt");
			view.propSpriteAnimation = Build.Child<SpriteAnimation>(view.propBt, "propAnim");
			view.pauseBt = Build.Child(view.mainView, "pauseBt");
			view.changeCamBt = Build.Child(view.mainView, "changeCamBt");
			foreach (GameObject bt in new[] { view.boostBt, view.propBt, view.pauseBt, view.changeCamBt })
				Build.Add<UISprite>(bt);
			view.replayView = Build.Child(go, "replayView");
			view.replayBg = Build.Child(view.replayView, "replayBg");
			view.animShow = Build.Child(go, "animShow");
			view.animLabel = Build.Child<UILabel>(view.animShow, "animLabel");
			view.animItemTweener = Build.Child<TweenScale>(view.animShow, "animItem");
			view.dieGo = Build.Child(go, "dieGo");
			view.reviveCountDown = Build.Child<ReviveCountDown>(view.dieGo, "reviveCountDown");
			view.gameOverSprite = Build.Child<UISprite>(go, "gameOverSprite");
			Build.Child<UILabel>(view.gameOverSprite.gameObject, "Label");
			// Fill makes every remaining field, including the two-entry digit sprite arrays taken
			// from Build's length table, so indexes 0 and 1 exist for the lines below.
			Build.Fill(view);
			view.firstHalfLabel.text = "上半场";
			view.firstHalfLabel.enabled = false;
			// The score starts as one digit per team, shown with sprites R0 and B0; each team's
			// second digit is hidden.
			view.redNumSprites[0].spriteName = "R0";
			view.blueNumSprites[0].spriteName = "B0";
			view.redNumSprites[1].enabled = view.blueNumSprites[1].enabled = false;
			view.iceTexture.enabled = view.timeStopTexture.enabled = view.shootRedGoalTips.enabled = false;
			view.propCD.enabled = false;
		}

		static GameObject Box(GameObject parent, string name, Vector3 pos, Vector3 size, bool trigger)
		{
			GameObject go = Build.Child(parent, name);
			go.transform.localPosition = pos;
			BoxCollider box = go.AddComponent<BoxCollider>();
			box.size = size;
			box.isTrigger = trigger;
			return go;
		}

		/// <summary>
		/// Makes a named child holding one marker per spot, named name0, name1 and so on; for
		/// smallSpeed the four spots become smallSpeed0 to smallSpeed3.
		/// </summary>
		static Transform Root(GameObject parent, string name, params Vector3[] spots)
		{
			GameObject root = Build.Child(parent, name);
			for (int i = 0; i < spots.Length; i++)
				Build.Child(root, name + i).transform.localPosition = spots[i];
			return root.transform;
		}

		/// <summary>
		/// A pitch 120 wide and 190 long: blue's door at z = -95, red's at +95, each an opening 18
		/// wide with its goal trigger behind the line and its solid door; walls all round; five
		/// respawn points a team; the roots where pick-ups and lifts are placed; the death light.
		/// </summary>
		static void Pitch(string name)
		{
			GameObject pitch = new GameObject(name);
			PitchInfo info = pitch.AddComponent<PitchInfo>();
			info.blueRespawnPos = new Transform[5];
			info.redRespawnPos = new Transform[5];
			// Spots are listed for one half and mirrored through the centre: blue gets (x, -z) and
			// red gets (-x, z). For example, (-20, 0, 35) becomes blue (-20, 0.1, -35) and red
			// (20, 0.1, 35); the y of 0.1 lifts each point off the ground.
			Vector3[] spots = { new Vector3(0, 0, 80), new Vector3(-20, 0, 35), new Vector3(20, 0, 35), new Vector3(-35, 0, 60), new Vector3(0, 0, 25) };
			for (int i = 0; i < 5; i++)
			{
				info.blueRespawnPos[i] = Build.Child(pitch, "blueRespawn" + i).transform;
				info.blueRespawnPos[i].localPosition = new Vector3(spots[i].x, 0.1f, -spots[i].z);
				info.redRespawnPos[i] = Build.Child(pitch, "redRespawn" + i).transform;
				info.redRespawnPos[i].localPosition = new Vector3(-spots[i].x, 0.1f, spots[i].z);
			}
			// The side walls are 4 thick and centred at x = ±62, so their inner faces lie at ±60,
			// giving the 120 width. Their length of 200 covers the 190 pitch and the end walls.
			Box(pitch, "leftWall", new Vector3(-62, 10, 0), new Vector3(4, 20, 200), false);
			Box(pitch, "rightWall", new Vector3(62, 10, 0), new Vector3(4, 20, 200), false);
			foreach (float end in new[] { -1f, 1f })
			{
				string team = end > 0 ? "red" : "blue";
				// Each end piece is 53 wide and centred at x = ±35.5, so it spans 9 to 62 and
				// leaves the 18-wide opening from -9 to 9. At z = ±97 with a thickness of 4, its
				// inner face sits on the line at ±95.
				Box(pitch, team + "EndLeft", new Vector3(-35.5f, 10, end * 97), new Vector3(53, 20, 4), false);
				Box(pitch, team + "EndRight", new Vector3(35.5f, 10, end * 97), new Vector3(53, 20, 4), false);
				Box(pitch, team + "GoalRoof", new Vector3(0, 13, end * 97), new Vector3(18, 14, 4), false);
				// The door at ±103 (101 to 105) closes the back of the goal. The trigger at ±98.5
				// (97 to 100) lies between the line and the back. The solid door at ±95.5 (95 to
				// 96) fills the mouth just behind the line.
				GameObject door = Box(pitch, team + "Door", new Vector3(0, 3, end * 103), new Vector3(18, 6, 4), false);
				GameObject doorCollider = Box(pitch, team + "DoorCollider", new Vector3(0, 3, end * 98.5f), new Vector3(18, 6, 3), true);
				GameObject barrier = Box(pitch, team + "SolidDoor", new Vector3(0, 3, end * 95.5f), new Vector3(18, 6, 1), false);
				// The solid door starts invisible and with its collider off, so the opening stays
				// passable.
				barrier.AddComponent<Renderer>().enabled = false;
				barrier.GetComponent<Collider>().enabled = false;
				SolidDoor solid = barrier.AddComponent<SolidDoor>();
				if (end > 0)
				{
					info.redDoor = door;
					info.redDoorCollider = doorCollider;
					info.redSolidDoor = solid;
				}
				else
				{
					info.blueDoor = door;
					info.blueDoorCollider = doorCollider;
					info.blueSolidDoor = solid;
				}
			}
			info.solidDoorLayer = "SolidDoor";
			info.smallSpeedSphereRoot = Root(pitch, "smallSpeed", new Vector3(-40, 1, -50), new Vector3(40, 1, -50), new Vector3(-40, 1, 50), new Vector3(40, 1, 50));
			info.bigSpeedSphereRoot = Root(pitch, "bigSpeed", new Vector3(-50, 1, 0), new Vector3(50, 1, 0));
			info.propSphereRoot = Root(pitch, "propSphere", new Vector3(0, 1, -45), new Vector3(0, 1, 45), new Vector3(-25, 1, 0), new Vector3(25, 1, 0));
			info.liftRoot = Root(pitch, "lift", new Vector3(-45, 0, -70), new Vector3(45, 0, 70));
			info.deathBigRoot = Root(pitch, "deathBig", new Vector3(-20, 1, 0), new Vector3(20, 1, 0));
			info.deathPropRoot = Root(pitch, "deathProp", new Vector3(0, 1, -20), new Vector3(0, 1, 20), new Vector3(-30, 1, 30), new Vector3(30, 1, -30));
			info.smallSpeedPrefab = Pickup("SmallSpeed", 5, PropType.SpeedBallSmall);
			info.bigSpeedPrefab = Pickup("BigSpeed", 10, PropType.SpeedBallBig);
			info.propPrefab = Pickup("PropSphere", 5, PropType.NULL);
			info.liftPrefab = Lift();
			GameObject light = Build.Child(pitch, "light");
			light.transform.localScale = new Vector3(1.2f, 1, 1.2f);
			// Build.Add leaves the tween disabled, so the light keeps its 1.2 scale until the
			// tween is enabled. Once enabled, it shrinks x and z to 0.3 over 100 seconds of scaled
			// game time, since ignoreTimeScale is off.
			TweenScale shrink = Build.Add<TweenScale>(light);
			shrink.from = light.transform.localScale;
			shrink.to = new Vector3(0.3f, 1, 0.3f);
			shrink.duration = 100;
			shrink.ignoreTimeScale = false;
			info.lightTrans = light.transform;
			light.AddComponent<Renderer>();
			light.AddComponent<SetRenderQueue>();
			GameObject marks = Build.Child(pitch, "centreMarks");
			marks.AddComponent<Delete>();
			marks.AddComponent<Test>();
			Engine.RegisterResource(name, pitch);
		}

		/// <summary>
		/// A pick-up under its PropPos: a speed sphere of the given type, or a prop sphere (NULL).
		/// </summary>
		static Transform Pickup(string name, float cd, PropType type)
		{
			GameObject pos = new GameObject(name);
			PropPos propPos = pos.AddComponent<PropPos>();
			propPos.cd = cd;
			propPos.trigger = Build.Child(pos, "trigger");
			SphereCollider sphere = propPos.trigger.AddComponent<SphereCollider>();
			sphere.radius = 1.5f;
			sphere.isTrigger = true;
			if (type == PropType.NULL)
				propPos.trigger.AddComponent<PropTrigger>();
			else
				propPos.trigger.AddComponent<SpeedSphereTrigger>().type = type;
			return pos.transform;
		}

		/// <summary>
		/// A lift: its platform rises and drops back, throwing what drives onto it.
		/// </summary>
		static Transform Lift()
		{
			GameObject lift = new GameObject("Lift");
			lift.AddComponent<BoxCollider>().isTrigger = true;
			LiftTrigger trigger = lift.AddComponent<LiftTrigger>();
			GameObject platform = Build.Child(lift, "platform");
			// Build.Add leaves the rise tween disabled. Once enabled, it moves the platform up to
			// y 3 in half a second, then calls OnFinishedMove on the lift root.
			TweenPosition rise = Build.Add<TweenPosition>(platform);
			rise.to = new Vector3(0, 3, 0);
			rise.duration = 0.5f;
			rise.eventReceiver = lift;
			rise.callWhenFinished = "OnFinishedMove";
			trigger.tweener = rise;
			return lift.transform;
		}

		static void Ball()
		{
			GameObject ball = new GameObject("Ball");
			ball.tag = "Ball";
			// With a radius of 1.5 and its centre at y 1.5, the ball's bottom rests on the ground
			// plane.
			ball.transform.position = new Vector3(0, 1.5f, 0);
			Rigidbody rb = ball.AddComponent<Rigidbody>();
			rb.mass = 10;
			rb.drag = 0.3f;
			SphereCollider sphere = ball.AddComponent<SphereCollider>();
			sphere.radius = 1.5f;
			sphere.bounciness = 0.6f;
			ball.AddComponent<Ball>();
			Engine.RegisterResource("Ball", ball);
		}

		/// <summary>
		/// The pools' items: the weapons (pool Props), the prop boxes (PropBox).
		/// </summary>
		static void Weapons()
		{
			Projectile<SimpleMissile>("Missile", false);
			Projectile<SeekMissile>("SeekMissile", false);
			Projectile<Claw>("Claw", false);
			// Only the mine's collider is a trigger; the missiles and the claw get solid
			// colliders. All of these projectiles have gravity turned off.
			GameObject mine = Projectile<Mine>("Mine", true);
			mine.GetComponent<Mine>().mineBg = Build.Child(mine, "mineBg");
			foreach (string name in new[] { "Shield", "Spike", "Ice", "Wave" })
				Engine.RegisterResource("Props/" + name, new GameObject(name));
			foreach (string box in new[] { "Prop_Shield", "Prop_Missile", "Prop_Ice", "Prop_Wave", "Prop_Spike", "Prop_Claw", "Prop_SeekMissile", "Prop_Mine", "Prop_SolidDoor", "Prop_TimeStop" })
				Engine.RegisterResource("PropBox/" + box, new GameObject(box).AddComponent<Prop3dUI>().gameObject);
		}

		static GameObject Projectile<T>(string name, bool trigger) where T : Component
		{
			// Each projectile prefab gets a gravity-free rigidbody, a sphere collider and the
			// script T, and is registered as Props/<name>. The object is returned so a caller can
			// add parts, as is done for the mine's background.
			GameObject go = new GameObject(name);
			Rigidbody rb = go.AddComponent<Rigidbody>();
			rb.useGravity = false;
			SphereCollider sphere = go.AddComponent<SphereCollider>();
			sphere.isTrigger = trigger;
			go.AddComponent<T>();
			Engine.RegisterResource("Props/" + name, go);
			return go;
		}
	}
}
