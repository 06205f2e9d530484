using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One world per test: a fresh engine, the game's statics back to their start, and a save folder
/// of the test's own.
/// </summary>
public static class World
{
	public static string Fresh()
	{
		string dir = Path.Combine(Path.GetTempPath(), "carfootball-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dir);
		Engine.Reset();
		ResetStatics();
		UnityEngine.Random.InitState(0);
		return dir;
	}

	static Dictionary<FieldInfo, object> initial;

	/// <summary>
	/// Puts the game's and the platform's static fields back to the values they started with.
	/// </summary>
	static void ResetStatics()
	{
		if (initial != null)
		{
			foreach (KeyValuePair<FieldInfo, object> p in initial)
				p.Key.SetValue(null, p.Value);
			return;
		}
		initial = new Dictionary<FieldInfo, object>();
		List<Type> types = new List<Type>(typeof(GameManager).Assembly.GetTypes());
		types.Add(typeof(Platform));
		foreach (Type t in types)
		{
			if (t.IsGenericTypeDefinition)
				continue;
			RuntimeHelpers.RunClassConstructor(t.TypeHandle);
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsLiteral && !f.IsInitOnly)
					initial[f] = f.GetValue(null);
		}
	}

	/// <summary>
	/// A fresh world whose player is past the tutorial, with today's bonus claimed unless bonus is
	/// set and no sale running unless sale is set; edit changes the record before it is saved.
	/// </summary>
	public static string SavedPlayer(Action<PlayerData> edit = null, bool sale = false, bool bonus = false)
	{
		string dir = Fresh();
		PlayerData p = new PlayerData();
		p.hasBoughtCar[0] = p.hasBoughtVent[1] = p.hasBoughtWheel[1] = p.hasBoughtFire[0] = p.hasBoughtWeapon[0] = true;
		p.coin = 2000;
		p.tutorialState = 3;
		if (edit != null)
			edit(p);
		DataHelper.Save(p, Path.Combine(dir, "abf2e34b"));
		DataHelper.Save(new PlayerGameSetting { shouldShowSale = sale }, Path.Combine(dir, "ce23dda1"));
		if (!bonus)
			Platform.SetBonusCount();
		return dir;
	}

	/// <summary>
	/// Starts the game as the host does and lets the splash pass.
	/// </summary>
	public static void Start()
	{
		GameHost.Program.Start();
		Run("wait 2");
	}

	/// <summary>
	/// Quits the game and starts it again on the same save.
	/// </summary>
	public static void Restart()
	{
		Application.Quit();
		Engine.Reset();
		ResetStatics();
		Start();
	}

	/// <summary>
	/// Runs host commands, one a line.
	/// </summary>
	public static string Run(string commands)
	{
		string answers = "";
		foreach (string line in commands.Split('\n'))
			answers += GameHost.Program.Execute(line);
		return answers;
	}

	/// <summary>
	/// Fails with the first exception a script threw in the engine's loop, but those thrown where
	/// known says (the game's own scripts throw there in Unity too).
	/// </summary>
	public static void NoErrors(string known = null)
	{
		foreach (Exception e in Engine.errors)
			if (known == null || !e.StackTrace.Contains(known))
				throw new Exception("a script threw", e);
	}

	public static WindowName Front
	{
		get { return Singleton<UIManager>.Instance.currentWin.winName; }
	}

	public static PlayerData Player
	{
		get { return Singleton<GameDataManager>.Instance.playerData; }
	}

	/// <summary>
	/// A bare object carrying T, awake at once.
	/// </summary>
	public static T Make<T>() where T : Component
	{
		return new GameObject(typeof(T).Name).AddComponent<T>();
	}
}
