using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

namespace GameHost
{
	/// <summary>
	/// The program's start: it does the engine's part for the game's scripts. It registers the
	/// scenes UI and Game and the prefabs, loads UI, then runs one command a line from stdin:
	/// tap, press, release, drag, back, wait, show, quit.
	/// </summary>
	public static class Program
	{
		public static void Main(string[] args)
		{
			Start();
			string line;
			while (!Engine.quitting && (line = Console.ReadLine()) != null && line.Trim() != "quit")
			{
				string answer = Execute(line);
				if (answer.Length > 0)
					Console.WriteLine(answer);
			}
			// The quit command and the end of input end the game as Unity's player does.
			Application.Quit();
		}

		/// <summary>
		/// Registers the scenes and prefabs and loads the menu.
		/// </summary>
		public static void Start()
		{
			Engine.RegisterScene("UI", Menu.BuildScene);
			Engine.RegisterScene("Game", Match.BuildScene);
			using (Engine.BuildingAssets())
			{
				Menu.RegisterPrefabs();
				Match.RegisterPrefabs();
			}
			// A car's hit trigger meets other cars only.
			int carTrigger = LayerMask.NameToLayer("CarTrigger"), car = LayerMask.NameToLayer("Car");
			for (int layer = 0; layer < 32; layer++)
				if (layer != car)
					Physics.IgnoreLayerCollision(carTrigger, layer);
			Application.LoadLevel("UI");
			Engine.Step();
		}

		/// <summary>
		/// Runs one command and then one frame; answers what it has to say.
		/// </summary>
		public static string Execute(string line)
		{
			string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				return "";
			string answer = "";
			switch (words[0])
			{
				case "wait":
					Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
					return "";
				case "back":
					Input.PressKey(KeyCode.Escape);
					break;
				case "show":
					return Show();
				case "tap":
				case "press":
				case "release":
				case "drag":
					answer = Touch(words);
					break;
				default:
					return "unknown command: " + words[0];
			}
			Engine.Step();
			return answer;
		}

		static string Touch(string[] words)
		{
			if (words.Length < 2)
				return words[0] + " needs a path";
			GameObject go = Find(words[1]);
			if (go == null)
				return "no active object " + words[1];
			bool delivered;
			switch (words[0])
			{
				case "tap": delivered = UICamera.Tap(go); break;
				case "press": delivered = UICamera.Press(go, true); break;
				case "release": delivered = UICamera.Press(go, false); break;
				default:
					delivered = UICamera.Drag(go, new Vector2(float.Parse(words[2], CultureInfo.InvariantCulture), float.Parse(words[3], CultureInfo.InvariantCulture)));
					break;
			}
			return delivered ? "" : "no input yet: the UI camera is off";
		}

		static string PathOf(Transform t)
		{
			string path = t.name;
			for (Transform p = t.parent; p != null; p = p.parent)
				path = p.name + "/" + path;
			return path;
		}

		/// <summary>
		/// The active object whose path ends with path, preferring one in the window in front.
		/// </summary>
		public static GameObject Find(string path)
		{
			Transform front = FrontWindow() != null ? FrontWindow().transform : null;
			GameObject found = null;
			foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(Transform)))
			{
				Transform t = (Transform)o;
				string p = PathOf(t);
				if (p != path && !p.EndsWith("/" + path))
					continue;
				if (front != null && p.StartsWith(PathOf(front) + "/"))
					return t.gameObject;
				if (found == null)
					found = t.gameObject;
			}
			return found;
		}

		static WindowBase FrontWindow()
		{
			UIManager ui = (UIManager)UnityEngine.Object.FindObjectOfType(typeof(UIManager));
			return ui != null ? ui.currentWin : null;
		}

		/// <summary>
		/// The window in front with its visible labels and sprite names, and what the UI shows over
		/// the windows (the tutorial's dialog, the team choice).
		/// </summary>
		static string Show()
		{
			WindowBase win = FrontWindow();
			StringBuilder sb = new StringBuilder(win == null ? "no window" : "window: " + win.winName);
			if (win != null)
				Widgets(sb, win.transform, "  ");
			UIManager ui = (UIManager)UnityEngine.Object.FindObjectOfType(typeof(UIManager));
			if (ui != null)
				foreach (Transform overlay in ui.transform)
					if (overlay.GetComponent<WindowBase>() == null)
						Widgets(sb, overlay, "over: ");
			return sb.ToString();
		}

		static void Widgets(StringBuilder sb, Transform under, string prefix)
		{
			int cut = PathOf(under).Length + 1;
			foreach (UIWidget w in under.GetComponentsInChildren<UIWidget>())
			{
				if (!w.enabled || w.alpha <= 0)
					continue;
				string where = PathOf(w.transform).Substring(Math.Min(cut, PathOf(w.transform).Length));
				if (w is UILabel && ((UILabel)w).text.Length > 0)
					sb.Append("\n" + prefix + where + ": " + ((UILabel)w).text);
				else if (w is UISprite && !string.IsNullOrEmpty(((UISprite)w).spriteName))
					sb.Append("\n" + prefix + where + " [" + ((UISprite)w).spriteName + "]");
			}
		}
	}
}
