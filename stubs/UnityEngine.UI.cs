// Stand-in for Unity's UI Text: no font is rendered here, so the preferred width grows with the
// length of the text.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
        public int fontSize = 14;

        public float preferredWidth { get { return text.Length * fontSize * 0.5f; } }
    }
}
