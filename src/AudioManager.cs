/*
 * Awake adds four sources to this object: music, one for short effects, and two looping sources
 * that can be stopped on their own. Each call loads its clip by name and plays it on one of them,
 * so every call needs Awake to have run first. A new effect on the shared effect source replaces
 * the one still playing. InitUIAudio and InitGameAudio stop both loops but leave the music
 * playing.
 */
using UnityEngine;

/// <summary>
/// Plays the game's music and sounds: each call plays or stops a named clip (Resources
/// Sound/&lt;name&gt;) on one of its sources.
/// </summary>
public class AudioManager : Singleton<AudioManager>
{
	/// <summary>
	/// PlayBGM's index picks from this list: 0 is the menu, 1 a match, 2 a death match; any other
	/// index throws IndexOutOfRangeException.
	/// </summary>
	string[] bgmNames = new string[] { "bgm_menu", "bgm_match", "bgm_deathmatch" };

	private AudioSource music;
	private AudioSource sfx;
	private AudioSource boostLoop;
	private AudioSource turnLoop;

	void Awake()
	{
		music = gameObject.AddComponent<AudioSource>();
		sfx = gameObject.AddComponent<AudioSource>();
		boostLoop = gameObject.AddComponent<AudioSource>();
		turnLoop = gameObject.AddComponent<AudioSource>();
	}

	void Play(AudioSource source, string clipName, bool loop)
	{
		// Resources.Load gives null for a missing clip, so a wrong name leaves the source without
		// a clip.
		source.clip = Resources.Load("Sound/" + clipName) as AudioClip;
		source.loop = loop;
		source.Play();
	}

	public void PlayBGM(int idx) { Play(music, bgmNames[idx], true); }
	public void InitUIAudio() { boostLoop.Stop(); turnLoop.Stop(); }
	public void InitGameAudio() { boostLoop.Stop(); turnLoop.Stop(); }

	public void Boost() { Play(boostLoop, "boost", true); }
	public void StopBoost() { boostLoop.Stop(); }
	public void CarExplosion() { Play(sfx, "car_explosion", false); }
	public void CarCollision() { Play(sfx, "car_collision", false); }
	/// <summary>
	/// The enum's name completes the clip name; PropType.Ice loads Sound/prop_Ice.
	/// </summary>
	public void PlayPropSfx(PropType type) { Play(sfx, "prop_" + type, false); }
	public void GetWeapon() { Play(sfx, "get_weapon", false); }
	public void PlayCountDown() { Play(sfx, "countdown", false); }
	public void GameStart_Go() { Play(sfx, "go", false); }
	public void GameOver() { Play(sfx, "game_over", false); }
	/// <summary>
	/// PlayGetStar(1) loads Sound/star1.
	/// </summary>
	public void PlayGetStar(int idx) { Play(sfx, "star" + idx, false); }

	public void UI_Tab() { Play(sfx, "ui_tab", false); }
	public void Reward() { Play(sfx, "reward", false); }
	public void LuckyBuy() { Play(sfx, "lucky_buy", false); }
	public void LuckySpin() { Play(sfx, "lucky_spin", false); }
	public void LuckyTurn() { Play(turnLoop, "lucky_turn", true); }
	public void StopTurn() { turnLoop.Stop(); }
}
