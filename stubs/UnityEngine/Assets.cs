// Stand-in for the Unity engine's asset types Sprite, AudioClip, TextAsset and Texture2D (not Unity's code):
// named placeholders; a TextAsset holds the text of its file.
namespace UnityEngine
{
    public class Texture2D : Object
    {
        public static Texture2D blackTexture { get; } = new Texture2D { name = "black" };
    }

    public class Sprite : Object
    {
        public Rect rect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
            => new Sprite { name = texture.name, rect = rect };
    }

    public class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
        public override string ToString() => text;
    }
}
