using UnityEngine;

public class GameTools
{
	/// <summary>
	/// Sizes the sprite to its pixels, then shrinks it to fit maxSize on its longer side.
	/// </summary>
	public static void AdjustSprite(UISprite sprite, float maxSize)
	{
		sprite.MakePixelPerfect();
		float longer = Mathf.Max(sprite.width, sprite.height);
		if (longer > maxSize)
		{
			sprite.width = Mathf.RoundToInt(sprite.width * maxSize / longer);
			sprite.height = Mathf.RoundToInt(sprite.height * maxSize / longer);
		}
	}

	/// <summary>
	/// Scales the sprite to the given height, keeping its shape.
	/// </summary>
	public static void SpriteFitHeight(UISprite sprite, float height)
	{
		if (sprite.height > 0)
			sprite.width = Mathf.RoundToInt(sprite.width * height / sprite.height);
		sprite.height = Mathf.RoundToInt(height);
	}
}
