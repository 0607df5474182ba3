// Stand-in for Unity's UI Text: no font is rendered here, so the preferred width grows with the
// length of the text.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";

        public float preferredWidth { get { return text.Length * 7f; } }
    }
}
