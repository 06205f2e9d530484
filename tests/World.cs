using System;
using System.IO;
using System.Reflection;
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
		foreach (Type t in typeof(GameManager).Assembly.GetTypes())
			ResetStatics(t);
		ResetStatics(typeof(Platform));
		return dir;
	}

	static void ResetStatics(Type t)
	{
		if (t.IsGenericTypeDefinition)
			return;
		foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			if (!f.IsLiteral && !f.IsInitOnly)
				f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
		if (t.TypeInitializer != null)
			t.TypeInitializer.Invoke(null, null);
	}

	/// <summary>
	/// A bare object carrying T, awake at once.
	/// </summary>
	public static T Make<T>() where T : Component
	{
		return new GameObject(typeof(T).Name).AddComponent<T>();
	}
}
