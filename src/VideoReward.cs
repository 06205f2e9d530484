/*
 * Reward popup that starts hidden. Before delegating to Reward.ShowReward, it points every item
 * sprite at the garage atlas, or at the main atlas through the four-argument overload. It then
 * fits the first sprite to a height of 80, and Close hides the popup again.
 */
using UnityEngine;

public class VideoReward : Reward {
	public UIAtlas garageAtlas;
	public UIAtlas mainAtlas;

	public override void Start() {
		gameObject.SetActiveRecursively(false);
	}

	public void Close() {
		gameObject.SetActiveRecursively(false);
	}

	public override void ShowReward(bool isThing, string spriteName, string content) {

		Debug.LogError("ShowReward 01");
		for (int i = 0; i < thingSprite.Length; i++) {
			thingSprite[i].atlas = garageAtlas;
		}

		base.ShowReward(isThing, spriteName, content);

		GameTools.SpriteFitHeight(thingSprite[0], 80f);
	}

	/// <summary>
	/// VideoAdBtnOfSpin calls this with isMainAtlas true for the wheel coin icon, while the
	/// three-argument override always uses the garage atlas.
	/// </summary>
	public void ShowReward(bool isThing, string spriteName, string content, bool isMainAtlas) {
		for (int i = 0; i < thingSprite.Length; i++) {
			if (isMainAtlas) {
                  thingSprite[i].atlas = mainAtlas;
            } else {
                  thingSprite[i].atlas = garageAtlas;
           }
		}

		base.ShowReward(isThing, spriteName, content);
		GameTools.SpriteFitHeight(thingSprite[0], 80f);
	}
}
