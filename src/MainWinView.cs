/*
 * Buttons of the main menu, and the sprites that mark something new on some of them.
 */
using UnityEngine;

public class MainWinView : WindowView
{
	public GameObject quickPlayBt;
	public GameObject storyMode;
	public GameObject league;
	public GameObject garageBt;
	public GameObject sevenDayBt;
	public GameObject wheelBt;
	public GameObject saleBt;
	public GameObject cupBt;
	public GameObject settingBt;
	public GameObject moreGames;

	/// <summary>
	/// Each mark is a pair: the sprite itself and a light sprite that goes with it.
	/// </summary>
	public UISprite cupNewSprite;
	public UISprite cupNewLightSprite;
	public UISprite wheelNewSprite;
	public UISprite wheelNewLightSprite;
	public UISprite moreGameNewSprite;
	public UISprite moreGameNewLightSprite;
}
