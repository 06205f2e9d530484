using UnityEngine;

/// <summary>
/// Moves between the menu scene UI and the match scene Game.
/// </summary>
public class Loading
{
	public static void LoadToGame()
	{
		Application.LoadLevel("Game");
	}

	public static void LoadToUI()
	{
		Application.LoadLevel("UI");
	}
}
