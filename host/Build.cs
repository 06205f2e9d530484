using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace GameHost
{
	/// <summary>
	/// Builds objects in code: every public field of a game component that names an object gets a
	/// child named after the field (arrays: name0, name1, ...) carrying what the field's type needs.
	/// </summary>
	static class Build
	{
		/// <summary>
		/// Lengths of the arrays that fields name, as far as the code indexes them.
		/// </summary>
		static readonly Dictionary<string, int> lengths = new Dictionary<string, int>
		{
			{ "GarageView.smallBt", 6 }, { "GarageView.bigBt", 6 },
			{ "GarageView.unitGO", 2 }, { "GarageView.slider_yellow", 3 }, { "GarageView.slider_red", 3 },
			{ "GarageView.slider_blue", 3 }, { "ShopItem.state", 2 },
			{ "DailyBonusView.dailyItems", 7 }, { "DailyItem.itemNum", 2 }, { "DailyItem.uiSprite", 2 },
			{ "Reward.thingSprite", 2 }, { "Reward.thingNameLabel", 2 }, { "Reward.items", 2 },
			{ "ChampionShipView.teams", 14 }, { "ChampionShipView.lineSprites", 2 }, { "ChampionShipView.scoresLable", 14 },
			{ "LeagueMenuView.cupsNum", 2 }, { "LeagueMenuView.menuButton", 2 },
			{ "LevelResultView.missionTxts", 3 }, { "LevelResultView.stars", 3 }, { "LevelResultView.unStars", 3 },
			{ "LevelResultView.redNumSprites", 2 }, { "LevelResultView.blueNumSprites", 2 },
			{ "StoryModeLevelView.levelItems", 5 }, { "StoryModeLevelView.boxSprite", 3 },
			{ "SelectWeaponView.weaponItems", 10 },
			{ "GameWinView.redNumSprites", 2 }, { "GameWinView.blueNumSprites", 2 },
			{ "ShowBroken.broken", 2 }, { "ShowBroken.blood", 3 }, { "SpriteAnimation.sprites", 2 },
			{ "AchievementView.dailyItems", 3 }, { "AchievementView.weeklyItems", 3 }, { "AchievementView.levelItems", 26 },
			{ "LevelItem.stars", 3 }, { "StoryModeInfoView.missionTxts", 3 },
		};

		/// <summary>
		/// Components that the script on the same object looks up.
		/// </summary>
		static readonly Dictionary<Type, Type> companions = new Dictionary<Type, Type>
		{
			{ typeof(SpriteAnimation), typeof(UITexture) },
			{ typeof(ReviveCountDown), typeof(UILabel) },
			{ typeof(CameraFade), typeof(UISprite) },
			{ typeof(PlayerLevelItem), typeof(UISprite) },
		};

		static readonly Assembly game = typeof(WindowBase).Assembly;

		public static GameObject Child(GameObject parent, string name)
		{
			GameObject go = new GameObject(name);
			go.transform.parent = parent.transform;
			return go;
		}

		public static T Add<T>(GameObject go) where T : Component
		{
			return (T)Add(go, typeof(T));
		}

		static Component Add(GameObject go, Type type)
		{
			Type companion;
			if (companions.TryGetValue(type, out companion) && go.GetComponent(companion) == null)
				go.AddComponent(companion);
			Component c = go.AddComponent(type);
			if (c is UITweener)
				((Behaviour)c).enabled = false;
			if (c is Animation)
				((Animation)c).clip = new AnimationClip { name = go.name };
			return c;
		}

		/// <summary>
		/// A child named name carrying T, its own fields filled.
		/// </summary>
		public static T Child<T>(GameObject parent, string name) where T : Component
		{
			return Fill(Add<T>(Child(parent, name)));
		}

		/// <summary>
		/// Fills the unset public fields of c that name objects, and those of what it adds.
		/// </summary>
		public static T Fill<T>(T c) where T : Component
		{
			for (Type t = c.GetType(); t != null && t.Assembly == game; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(c);
					if (value is UnityEngine.Object ? (UnityEngine.Object)value : value != null)
						continue;
					if (f.FieldType.IsArray)
					{
						Type element = f.FieldType.GetElementType();
						int n;
						if (!lengths.TryGetValue(t.Name + "." + f.Name, out n) || !Makes(element))
							continue;
						Array items = Array.CreateInstance(element, n);
						for (int i = 0; i < n; i++)
							items.SetValue(Make(c.gameObject, f.Name + i, element), i);
						f.SetValue(c, items);
					}
					else if (Makes(f.FieldType))
					{
						f.SetValue(c, Make(c.gameObject, f.Name, f.FieldType));
					}
				}
			}
			return c;
		}

		static bool Makes(Type type)
		{
			if (type == typeof(GameObject) || type == typeof(Transform) || type == typeof(Texture))
				return true;
			if (!typeof(Component).IsAssignableFrom(type) || typeof(WindowBase).IsAssignableFrom(type))
				return false;
			return type.Assembly == game || typeof(UIWidget).IsAssignableFrom(type) || typeof(UITweener).IsAssignableFrom(type)
				|| typeof(UIProgressBar).IsAssignableFrom(type) || type == typeof(Animation) || type == typeof(ParticleSystem);
		}

		static object Make(GameObject parent, string name, Type type)
		{
			if (type == typeof(Texture))
				return new Texture2D(1, 1) { name = name };
			GameObject go = Child(parent, name);
			if (type == typeof(GameObject))
			{
				// A widget of its own, as NGUI's buttons are; a button shows its name on a label.
				Add<UISprite>(go);
				if (name.EndsWith("Bt") || name.EndsWith("Button"))
					Add<UILabel>(Child(go, "Label")).text = name;
				return go;
			}
			if (type == typeof(Transform))
				return go.transform;
			if (type == typeof(UITweener))
				type = typeof(TweenScale);
			Component c = Add(go, type);
			return type.Assembly == game ? Fill(c) : c;
		}
	}
}
