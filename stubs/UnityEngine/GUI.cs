// Stand-in for Unity's immediate-mode GUI: nothing is drawn; each texture and button is recorded
// for the frame, and a button answers the frame's click. GUI rects measure y down from the top.
namespace UnityEngine
{
    public class GUI
    {
        public static Color backgroundColor = Color.white;
        public static Matrix4x4 matrix;

        public static void DrawTexture(Rect position, Texture2D image)
        {
            PlayerLoop.drawn.Add($"texture {position} {image?.name}{Turned()}");
        }

        // True when the frame's click lies in the rect; the first such button takes the click.
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            bool clicked = PlayerLoop.click is Vector2 click && position.Contains(click);
            if (clicked)
            {
                PlayerLoop.click = null;
            }
            PlayerLoop.drawn.Add($"button {position} \"{text}\" {style.name}{(clicked ? " clicked" : "")}");
            return clicked;
        }

        static string Turned() => matrix.turn == 0 ? "" : $" turned {matrix.turn:0.#}";
    }

    public class GUIUtility
    {
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
        {
            GUI.matrix.turn += angle;
        }
    }

    public class GUIStyle
    {
        public string name;
        public GUIStyleState normal = new GUIStyleState();
        public Font font;
        public int fontSize;
        public TextAnchor alignment;
    }

    public class GUIStyleState
    {
        public Texture2D background;
        public Color textColor;
    }

    public enum TextAnchor { MiddleCenter }
}
