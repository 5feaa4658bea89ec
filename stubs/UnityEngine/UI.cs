// Stand-in for Unity's UI components: only the values that FGMenu sets.
namespace UnityEngine
{
    public class RectTransform : Component
    {
        public Vector2 sizeDelta;
    }
}

namespace UnityEngine.UI
{
    public class Slider : Component
    {
        public float value;
    }

    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Color color;
    }
}
