// Plain stand-in of the Unity engine's immediate-mode GUI: it draws no pixels, it records each control and answers clicks.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ScaleMode
    {
        StretchToFill,
        ScaleToFit
    }

    public enum FontStyle
    {
        Normal,
        Bold
    }

    public enum TextAnchor
    {
        UpperLeft,
        MiddleCenter
    }

    public enum TextAlignment
    {
        Center
    }

    public class GUIStyleState
    {
        public Color textColor;
        public Texture2D background;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public GUIStyleState onNormal = new GUIStyleState();
        public GUIStyleState focused = new GUIStyleState();
        public GUIStyleState onFocused = new GUIStyleState();
        public GUIStyleState active = new GUIStyleState();
        public GUIStyleState onActive = new GUIStyleState();
        public GUIStyleState hover = new GUIStyleState();
        public GUIStyleState onHover = new GUIStyleState();
        public TextAnchor alignment;
        public int fontSize;
        public FontStyle fontStyle;
        public bool wordWrap;
        public bool stretchWidth;
        public bool stretchHeight;

        public GUIStyle()
        {
        }

        public GUIStyle(GUIStyle other)
        {
            normal = Copy(other.normal);
            onNormal = Copy(other.onNormal);
            focused = Copy(other.focused);
            onFocused = Copy(other.onFocused);
            active = Copy(other.active);
            onActive = Copy(other.onActive);
            hover = Copy(other.hover);
            onHover = Copy(other.onHover);
            alignment = other.alignment;
            fontSize = other.fontSize;
            fontStyle = other.fontStyle;
            wordWrap = other.wordWrap;
            stretchWidth = other.stretchWidth;
            stretchHeight = other.stretchHeight;
        }

        static GUIStyleState Copy(GUIStyleState state)
        {
            return new GUIStyleState { textColor = state.textColor, background = state.background };
        }
    }

    public class GUISkin
    {
        public GUIStyle button = new GUIStyle();
        public GUIStyle label = new GUIStyle();
        public GUIStyle box = new GUIStyle();
        public GUIStyle window = new GUIStyle();
    }

    public class GUIContent
    {
        public string text;
        public Texture image;
        public string tooltip;

        public GUIContent(string text, string tooltip = "")
        {
            this.text = text;
            this.tooltip = tooltip;
        }

        public GUIContent(Texture image)
        {
            this.image = image;
        }

        internal string Shown
        {
            get { return text ?? (image != null ? image.name : null); }
        }
    }

    public sealed class GUILayoutOption
    {
        internal float? width;
        internal float? height;
    }

    public static class GUI
    {
        public delegate void WindowFunction(int id);

        public static GUISkin skin = new GUISkin();
        internal static List<Drawn> drawing = new List<Drawn>();
        /// <summary>The button or toggle that took the press of mouse button 0 (Unity's hot control); Player clears it.</summary>
        internal static Drawn hot;
        static Vector2 origin;

        internal static void BeginOnGUI()
        {
            origin = new Vector2(0, 0);
            GUILayout.groups = new List<GUILayout.Group> { new GUILayout.Group { rect = new Rect(0, 0, Screen.width, Screen.height) } };
        }

        /// <summary>
        /// Records the control at its screen rect. The first button or toggle drawn under a press of mouse button 0
        /// takes it; a control is true when the release this frame is inside it and the press was on it.
        /// </summary>
        internal static bool Record(string kind, Rect rect, string text)
        {
            Drawn control = new Drawn { kind = kind, rect = rect, text = text };
            drawing.Add(control);
            Vector3 mouse = Input.mousePosition;
            bool inside = rect.Contains(new Vector2(mouse.x, Screen.height - mouse.y));
            if (Input.GetMouseButtonDown(0) && inside && hot == null && (kind == "Button" || kind == "Toggle"))
            {
                hot = control;
            }
            // Controls are matched by kind, text and rect rather than by Unity's control ids, so
            // two identical buttons at the same rect both answer one click.
            return Input.GetMouseButtonUp(0) && inside && hot != null && hot.kind == kind && hot.text == text && hot.rect.Equals(rect);
        }

        static Rect Place(Rect rect)
        {
            return new Rect(rect.x + origin.x, rect.y + origin.y, rect.width, rect.height);
        }

        /// <summary>
        /// The style argument is ignored here and in every other GUI and GUILayout control: nothing
        /// is drawn, so only kind, placed rect and text are kept.
        /// </summary>
        public static bool Button(Rect position, string text, GUIStyle style = null)
        {
            return Record("Button", Place(position), text);
        }

        public static bool Button(Rect position, GUIContent content, GUIStyle style = null)
        {
            return Record("Button", Place(position), content.Shown);
        }

        public static bool Button(Rect position, Texture image, GUIStyle style)
        {
            return Record("Button", Place(position), image != null ? image.name : null);
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
            Record("Label", Place(position), text);
        }

        public static void Label(Rect position, GUIContent content)
        {
            Record("Label", Place(position), content.Shown);
        }

        /// <summary>
        /// scaleMode, alphaBlend and imageAspect are ignored, and only the texture's name is
        /// recorded.
        /// </summary>
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect = 0)
        {
            Record("Texture", Place(position), image != null ? image.name : null);
        }

        /// <summary>Calls the window's function at once, its controls placed relative to the window.</summary>
        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
        {
            Record("Window", Place(clientRect), text);
            Vector2 saved = origin;
            origin = new Vector2(origin.x + clientRect.x, origin.y + clientRect.y);
            GUILayout.groups.Add(new GUILayout.Group { rect = new Rect(origin.x, origin.y, clientRect.width, clientRect.height) });
            func(id);
            GUILayout.groups.RemoveAt(GUILayout.groups.Count - 1);
            origin = saved;
            return clientRect;
        }

        /// <summary>Dragging is the engine's; nothing to do here.</summary>
        public static void DragWindow(Rect position)
        {
        }

        public static void DragWindow()
        {
        }
    }

    /// <summary>Places controls one after another: full width and 20 px high in a vertical group, 100 px wide in a horizontal one.</summary>
    public static class GUILayout
    {
        internal sealed class Group
        {
            public Rect rect;
            public bool horizontal;
            public float cursor;
            public float extent;
        }

        internal static List<Group> groups = new List<Group>();

        static Group Top
        {
            get { return groups[groups.Count - 1]; }
        }

        static Rect Place(GUILayoutOption[] options)
        {
            float? width = null, height = null;
            foreach (GUILayoutOption option in options)
            {
                width = option.width ?? width;
                height = option.height ?? height;
            }
            Group g = Top;
            Rect r = g.horizontal
                ? new Rect(g.rect.x + g.cursor, g.rect.y, width ?? 100, height ?? 20)
                : new Rect(g.rect.x, g.rect.y + g.cursor, width ?? g.rect.width, height ?? 20);
            g.cursor += g.horizontal ? r.width : r.height;
            g.extent = Math.Max(g.extent, g.horizontal ? r.height : r.width);
            return r;
        }

        static void Begin(bool horizontal)
        {
            Group p = Top;
            // A nested group starts 100 px wide or 20 px high whatever it holds, whereas Unity
            // sizes a group to fit its controls.
            Rect r = p.horizontal
                ? new Rect(p.rect.x + p.cursor, p.rect.y, 100, p.rect.height)
                : new Rect(p.rect.x, p.rect.y + p.cursor, p.rect.width, 20);
            groups.Add(new Group { rect = r, horizontal = horizontal });
        }

        static void End()
        {
            Group c = Top;
            groups.RemoveAt(groups.Count - 1);
            Group p = Top;
            bool sameWay = c.horizontal == p.horizontal;
            p.cursor += sameWay ? c.cursor : c.extent;
            p.extent = Math.Max(p.extent, sameWay ? c.extent : c.cursor);
        }

        public static void BeginArea(Rect screenRect)
        {
            groups.Add(new Group { rect = screenRect });
        }

        public static void EndArea()
        {
            groups.RemoveAt(groups.Count - 1);
        }

        /// <summary>
        /// Layout options are ignored for groups, while Unity applies them to the group's size.
        /// </summary>
        public static void BeginVertical(params GUILayoutOption[] options)
        {
            Begin(false);
        }

        public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options)
        {
            Begin(false);
        }

        public static void EndVertical()
        {
            End();
        }

        public static void BeginHorizontal(params GUILayoutOption[] options)
        {
            Begin(true);
        }

        public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] options)
        {
            Begin(true);
        }

        public static void EndHorizontal()
        {
            End();
        }

        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options)
        {
            // Laid out as a vertical group that never scrolls; the position comes back unchanged,
            // while Unity's returns the scrolled one.
            Begin(false);
            return scrollPosition;
        }

        public static void EndScrollView()
        {
            End();
        }

        public static bool Button(string text, params GUILayoutOption[] options)
        {
            return GUI.Record("Button", Place(options), text);
        }

        public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options)
        {
            return GUI.Record("Button", Place(options), text);
        }

        public static void Label(string text, params GUILayoutOption[] options)
        {
            GUI.Record("Label", Place(options), text);
        }

        public static void Box(string text, params GUILayoutOption[] options)
        {
            GUI.Record("Box", Place(options), text);
        }

        public static void Box(Texture image, GUIStyle style, params GUILayoutOption[] options)
        {
            GUI.Record("Box", Place(options), image != null ? image.name : null);
        }

        /// <summary>Returns the flipped value when clicked.</summary>
        public static bool Toggle(bool value, string text, GUIStyle style, params GUILayoutOption[] options)
        {
            return GUI.Record("Toggle", Place(options), text) ? !value : value;
        }

        /// <summary>
        /// Takes no room here, while Unity's FlexibleSpace stretches to fill the free space.
        /// </summary>
        public static void FlexibleSpace()
        {
        }

        /// <summary>
        /// The window keeps the rect it is given, while Unity's GUILayout.Window grows or shrinks
        /// to its content.
        /// </summary>
        public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, string text, GUIStyle style)
        {
            return GUI.Window(id, screenRect, func, text);
        }

        public static GUILayoutOption Width(float width)
        {
            return new GUILayoutOption { width = width };
        }

        public static GUILayoutOption Height(float height)
        {
            return new GUILayoutOption { height = height };
        }

        public static GUILayoutOption MinHeight(float minHeight)
        {
            // Taken as a fixed height, while Unity's MinHeight only sets a lower bound.
            return new GUILayoutOption { height = minHeight };
        }
    }

    /// <summary>Text shown at its viewport position; Player records it with the frame's controls.</summary>
    public class GUIText : Behaviour
    {
        public string text;
        public int fontSize;
        public float lineSpacing;
        public float tabSize;
        public Font font;
        public FontStyle fontStyle;
        public TextAnchor anchor;
        public TextAlignment alignment;
    }
}
