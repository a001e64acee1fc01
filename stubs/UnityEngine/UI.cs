// Stand-in for Unity's UI (not Unity): a text and an image that hold what the scripts give them.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}
