// Stand-in for Unity's immediate-mode GUI (GUI, GUIStyle, GUIContent): nothing is drawn. Labels
// drawn in the current frame are kept, and a control is clicked when the mouse button goes down
// inside its rectangle (screen y counted from the top).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Serializable]
    public class GUIStyleState
    {
        public Color textColor;
        public Texture2D background;
    }

    [Serializable]
    public class RectOffset
    {
        public int left, right, top, bottom;
    }

    [Serializable]
    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public GUIStyleState hover = new GUIStyleState();
        public GUIStyleState onHover = new GUIStyleState();
        public RectOffset padding = new RectOffset();
    }

    public class GUIContent
    {
        public GUIContent(string text)
        {
        }
    }

    public static class GUI
    {
        internal static readonly List<string> labels = new List<string>();

        internal static void BeginFrame()
        {
            labels.Clear();
        }

        static bool Clicked(Rect position)
        {
            return Input.GetMouseButtonDown(0) && position.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
        }

        public static void Box(Rect position, string text) { }

        public static void Label(Rect position, string text) { labels.Add(text); }
        public static void Label(Rect position, string text, GUIStyle style) { labels.Add(text); }

        public static bool Button(Rect position, string text) { return Clicked(position); }
        public static bool Button(Rect position, GUIContent content) { return Clicked(position); }

        public static bool Toggle(Rect position, bool value, string text)
        {
            return Clicked(position) ? !value : value;
        }

        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
        {
            return value;
        }

        /// <summary>A one-column grid of rows 20 high: returns the row clicked, else selected.</summary>
        public static int SelectionGrid(Rect position, int selected, string[] texts, int xCount, GUIStyle style)
        {
            for (int i = 0; i < texts.Length; i++)
                if (Clicked(new Rect(position.x, position.y + i * 20, position.width, 20)))
                    return i;
            return selected;
        }
    }
}
