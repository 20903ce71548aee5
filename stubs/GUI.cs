// Stand-in for the Unity engine's immediate-mode GUI, not the engine itself: nothing is rendered. Each call
// is written to GUI.drawn for the host, and a tap that the host delivers presses the first enabled button
// under it.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class GUI
    {
        public static Matrix4x4 matrix = Matrix4x4.identity;
        public static GUISkin skin;
        public static bool enabled = true;
        /// <summary>
        /// What the last frame drew, a line a texture, label, box or button.
        /// </summary>
        public static readonly List<string> drawn = new List<string>();
        internal static MonoBehaviour current;

        /// <summary>
        /// Kept for the script whose OnGUI sets it: from the next frame, lower depths get OnGUI, and so the
        /// tap, first.
        /// </summary>
        public static int depth
        {
            get { return current == null ? 0 : current.guiDepth; }
            set
            {
                if (current != null)
                {
                    current.guiDepth = value;
                }
            }
        }

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            return Press(position, text, style);
        }

        public static bool Button(Rect position, Texture image, GUIStyle style)
        {
            return Press(position, image?.name, style);
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
            drawn.Add("label " + position + " " + text);
        }

        public static void Box(Rect position, string text)
        {
            drawn.Add("box " + position + " " + text);
        }

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode = ScaleMode.StretchToFill)
        {
            drawn.Add("texture " + position + " " + image?.name);
        }

        /// <summary>
        /// True for the first enabled button of the frame whose rect, through the matrix, holds the tap.
        /// </summary>
        static bool Press(Rect position, string content, GUIStyle style)
        {
            drawn.Add(string.Join(" ", new[] { "button", position.ToString(), content, style?.normal.background?.name }.Where(part => !string.IsNullOrEmpty(part))));
            if (!enabled || Engine.click == null || !position.Contains(matrix.Unscale(Engine.click.Value)))
            {
                return false;
            }
            Engine.click = null;
            return true;
        }
    }

    public enum ScaleMode
    {
        StretchToFill,
        ScaleAndCrop
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public GUIStyleState hover = new GUIStyleState();
    }

    public class GUIStyleState
    {
        public Texture2D background;
    }

    public class GUISkin
    {
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public bool Contains(Vector2 point)
        {
            return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
        }

        public override string ToString()
        {
            return x + "," + y + " " + width + "x" + height;
        }
    }

    /// <summary>
    /// Keeps only translation and scale: the GUI matrices of the game rotate nothing.
    /// </summary>
    public struct Matrix4x4
    {
        Vector3 offset;
        Vector3 scale;

        public static Matrix4x4 identity => TRS(Vector3.zero, Quaternion.identity, new Vector3(1f, 1f, 1f));

        public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
        {
            return new Matrix4x4 { offset = pos, scale = s };
        }

        /// <summary>
        /// The GUI point that this matrix takes to the given screen point.
        /// </summary>
        internal Vector2 Unscale(Vector2 point)
        {
            return new Vector2((point.x - offset.x) / scale.x, (point.y - offset.y) / scale.y);
        }
    }

    public class Texture : Object
    {
        public int width;
        public int height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }
}
