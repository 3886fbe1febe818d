// Stand-in for the engine's immediate-mode GUI and screen elements: GUI, GUILayout, styles,
// skins, GUIText, GUITexture and Texture2D. Nothing is drawn: each call is written to
// Engine.drawn, and a button reports a click when its text is Engine.clicked.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture2D : Object
    {
    }

    public enum TextAnchor
    {
        MiddleCenter
    }

    public class RectOffset
    {
        public int left;
        public int right;
        public int top;
        public int bottom;
    }

    public class GUIStyleState
    {
        public Color textColor;
        public Texture2D background;
    }

    public class GUIStyle
    {
        public bool wordWrap;
        public bool richText;
        public TextAnchor alignment;
        public int fontSize;
        public float fixedWidth;
        public GUIStyleState normal = new GUIStyleState();
        public RectOffset padding = new RectOffset();
        public RectOffset margin = new RectOffset();
    }

    public class GUISkin : Object
    {
        public GUIStyle button = new GUIStyle();
        public GUIStyle label = new GUIStyle();

        /// <summary>
        /// "Button" or "Label"; any other name gives null.
        /// </summary>
        public GUIStyle GetStyle(string styleName)
        {
            return styleName.ToLower() == "button" ? button : styleName.ToLower() == "label" ? label : null;
        }
    }

    public class GUIText : Behaviour
    {
        public string text = "";
        public int fontSize;
        public Vector2 pixelOffset;
    }

    public class GUITexture : Behaviour
    {
        public Rect pixelInset;
    }

    public static class GUI
    {
        public static int depth;
        public static GUISkin skin;
        static readonly Stack<Rect> groups = new Stack<Rect>();

        /// <summary>
        /// Unlike Unity, the rectangle and the style are ignored; the button counts as clicked
        /// whenever its text equals Engine.clicked.
        /// </summary>
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            return GUILayout.Button(text);
        }

        public static void BeginGroup(Rect position)
        {
            groups.Push(position);
        }

        public static void EndGroup()
        {
            groups.Pop();
        }

        /// <summary>
        /// Writes the texture's name and its place on the screen, groups added in.
        /// </summary>
        public static void DrawTexture(Rect position, Texture2D image)
        {
            float x = position.x + groups.Sum(g => g.x);
            float y = position.y + groups.Sum(g => g.y);
            Engine.drawn.Add("texture " + image?.name + " at " + x + "," + y + " size " + position.width + "x" + position.height);
        }
    }

    public static class GUILayout
    {
        public static void Label(string text, GUIStyle style = null)
        {
            Engine.drawn.Add("label " + text);
        }

        public static bool Button(string text, GUIStyle style = null)
        {
            Engine.drawn.Add("button " + text);
            return text == Engine.clicked;
        }

        public static int Toolbar(int selected, string[] texts)
        {
            for (int i = 0; i < texts.Length; i++)
            {
                if (Button(texts[i]))
                {
                    selected = i;
                }
            }
            return selected;
        }

        public static void BeginHorizontal()
        {
            Engine.drawn.Add("row");
        }

        public static void EndHorizontal()
        {
        }

        /// <summary>
        /// Unlike Unity, an area adds no offset or clipping, and EndArea and EndHorizontal do
        /// nothing.
        /// </summary>
        public static void BeginArea(Rect screenRect)
        {
        }

        public static void EndArea()
        {
        }

        public static float HorizontalSlider(float value, float leftValue, float rightValue)
        {
            Engine.drawn.Add("slider " + value);
            return Engine.slider.HasValue ? System.Math.Clamp(Engine.slider.Value, leftValue, rightValue) : value;
        }
    }
}
