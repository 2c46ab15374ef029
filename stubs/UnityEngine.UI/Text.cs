// Stand-in for the Unity engine's UI Text (not Unity's code): a label; preferredWidth is an estimate of
// 7 pixels a character over the longest line.
using System.Linq;

namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        public string text = "";

        public float preferredWidth
        {
            get { return (text ?? "").Split('\n').Max(line => line.Length) * 7f; }
        }
    }
}
