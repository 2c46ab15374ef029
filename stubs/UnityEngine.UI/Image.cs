// Stand-in for the Unity engine's UI Image (not Unity's code): draws a sprite; SetNativeSize sizes the
// object to the sprite's pixel size.
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        public Sprite sprite;

        public void SetNativeSize()
        {
            if (sprite == null) return;
            ((RectTransform)transform).sizeDelta = sprite.rect.size;
        }
    }
}
