using UnityEngine;

// TextureUtil

public static class TextureUtil
{
	//---------------------------------------------------------------

	public readonly static Sprite emptySprite =
		Sprite.Create(Texture2D.blackTexture, new Rect(0.0f, 0.0f, 1.0f, 1.0f), Vector2.zero);
}
