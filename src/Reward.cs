/*
 * A popup that shows one or two reward icons with captions. Each time it opens, it replays the
 * tween from its start. Start hides the popup and hooks the background button so that any click
 * closes it. ShowReward and ShowTwoReward both re-activate the whole popup before laying out the
 * slots.
 */
using UnityEngine;
public class Reward : MonoBehaviour
{
	public UISprite[] thingSprite;
	public UILabel[] thingNameLabel;
	public Transform[] items;
	public GameObject bgBt;
	public UITweener tw;
	public virtual void Start()
	{
		Debug.Log("!! Reward Start =================");
		base.gameObject.SetActiveRecursively(false);
		UIEventListener.Get(this.bgBt).onClick += new UIEventListener.VoidDelegate(this.Next);
	}
	private void Next(GameObject go)
	{
		base.gameObject.SetActiveRecursively(false);
	}
	public virtual void ShowReward(bool isThing, string spriteName, string content)
	{
		Debug.LogError("ShowReward 00");
		base.gameObject.SetActiveRecursively(true);
		// Resetting first makes the tween play from its start on every opening, not only the
		// first.
		this.tw.ResetToBeginning();
		this.tw.PlayForward();
		// SetActiveRecursively(true) above re-activates both slots, so the second slot must be
		// turned off again afterwards. The first slot is then centred.
		this.items[1].gameObject.SetActiveRecursively(false);
		this.items[0].localPosition = Vector3.zero;
		// For rewards that are not things, two sprite names are replaced by other sprite names.
		// Any other name is used as given.
		if (!isThing)
		{
			if (spriteName == "luoshi")
			{
				spriteName = "jinbi01";
			}
			else if (spriteName == "zhuanshi")
			{
				spriteName = "zhuanshi01";
			}
		}
		this.thingSprite[0].spriteName = spriteName;
		this.thingNameLabel[0].text = content;
		// The same 100 value is used in ShowTwoReward, so one-icon and two-icon popups match.
		GameTools.SpriteFitHeight(this.thingSprite[0], 100f);
	}
	public virtual void ShowTwoReward(string spriteName1, string content1, string spriteName2, string content2)
	{
		base.gameObject.SetActiveRecursively(true);
		this.tw.ResetToBeginning();
		this.tw.PlayForward();
		// The two slots sit symmetrically 100 units either side of the centre. The second slot is
		// visible again because the whole popup was re-activated above.
		this.items[0].localPosition = new Vector3(-100f, 0f, 0f);
		this.items[1].localPosition = new Vector3(100f, 0f, 0f);
		this.thingSprite[0].spriteName = spriteName1;
		this.thingNameLabel[0].text = content1;
		this.thingSprite[1].spriteName = spriteName2;
		this.thingNameLabel[1].text = content2;
		GameTools.SpriteFitHeight(this.thingSprite[0], 100f);
		GameTools.SpriteFitHeight(this.thingSprite[1], 100f);
	}
}
