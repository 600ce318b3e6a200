// Stand-in for the Unity engine: input, screen, camera and the immediate-mode GUI. They hold the
// values the host sets; nothing is drawn. GUI buttons report a click when the host has queued one
// for their text, and every drawn label and button is listed for the host's screen dump.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None, Escape, Return, Space, F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
    public enum EventType { MouseDown, MouseUp, MouseMove, MouseDrag, KeyDown, KeyUp, Repaint, Layout }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public float deltaTime;
        public TouchPhase phase;
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> s_down = new HashSet<KeyCode>();
        static readonly bool[] s_mouseDown = new bool[3], s_mouse = new bool[3], s_mouseUp = new bool[3];

        public static Vector3 mousePosition;
        public static Touch[] touches = new Touch[0];
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }

        /// <summary>
        /// Unlike Unity, a key is never held here: PressKey marks it for a single frame only, and
        /// GetKey then reads the same set as GetKeyDown.
        /// </summary>
        public static bool GetKey(KeyCode key) { return s_down.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return s_down.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return s_mouseDown[button]; }
        public static bool GetMouseButton(int button) { return s_mouse[button]; }
        public static bool GetMouseButtonUp(int button) { return s_mouseUp[button]; }
        /// <summary>
        /// Returns 0 for every name, where Unity reads the named input axis and throws for a name
        /// that is not defined.
        /// </summary>
        public static float GetAxis(string axisName) { return 0f; }

        /// <summary>Host: the key goes down for the next frame.</summary>
        public static void PressKey(KeyCode key) { s_down.Add(key); }

        static Event s_event;

        /// <summary>
        /// Host: in the next frame the left mouse button goes down, is dragged or goes up at a
        /// screen point (origin bottom left); OnGUI sees it as that frame's event (origin top left).
        /// </summary>
        public static void Mouse(EventType type, Vector2 point)
        {
            mousePosition = point;
            if (type == EventType.MouseDown) s_mouseDown[0] = s_mouse[0] = true;
            if (type == EventType.MouseUp) { s_mouseUp[0] = true; s_mouse[0] = false; }
            s_event = new Event { type = type, mousePosition = new Vector2(point.x, Screen.height - point.y) };
        }

        internal static Event TakeEvent()
        {
            var e = s_event ?? new Event();
            s_event = null;
            return e;
        }

        internal static void EndFrame()
        {
            s_down.Clear();
            Array.Clear(s_mouseDown, 0, 3);
            Array.Clear(s_mouseUp, 0, 3);
        }
    }

    public struct Resolution
    {
        public int width, height, refreshRate;
    }

    public static class Screen
    {
        public static int width = 1024;
        public static int height = 768;
        public static float dpi = 132f;
        public static Resolution currentResolution { get { return new Resolution { width = width, height = height, refreshRate = 60 }; } }
    }

    /// <summary>An orthographic camera looking along z, centred on its position.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public bool orthographic = true;

        /// <summary>
        /// Unity picks the first enabled camera tagged MainCamera. This stub instead matches the
        /// object name "Main Camera", falls back to the first camera found, and gives null only
        /// when there is none.
        /// </summary>
        public static Camera main
        {
            get
            {
                var cams = (Camera[])FindSceneObjectsOfType(typeof(Camera));
                foreach (var c in cams) if (c.gameObject.name == "Main Camera") return c;
                return cams.Length > 0 ? cams[0] : null;
            }
        }

        public Rect pixelRect { get { return new Rect(0, 0, Screen.width, Screen.height); } }
        public float pixelWidth { get { return Screen.width; } }
        public float pixelHeight { get { return Screen.height; } }
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        float UnitsPerPixel { get { return 2 * orthographicSize / pixelHeight; } }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(c.x + (p.x - pixelWidth / 2) * UnitsPerPixel, c.y + (p.y - pixelHeight / 2) * UnitsPerPixel, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3((p.x - c.x) / UnitsPerPixel + pixelWidth / 2, (p.y - c.y) / UnitsPerPixel + pixelHeight / 2, p.z - c.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            var s = WorldToScreenPoint(p);
            return new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z);
        }

        public Ray ScreenPointToRay(Vector3 p)
        {
            var w = ScreenToWorldPoint(p);
            return new Ray(new Vector3(w.x, w.y, transform.position.z), Vector3.forward);
        }
    }

    public class Event
    {
        public static Event current = new Event();
        public EventType type = EventType.Repaint;
        public Vector2 mousePosition;
        public bool isMouse { get { return type == EventType.MouseDown || type == EventType.MouseUp || type == EventType.MouseDrag; } }
    }

    public class GUIContent
    {
        public string text;
        public Texture image;
        public GUIContent() { }
        public GUIContent(string text) { this.text = text; }
        public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
    }

    public class GUIStyle
    {
        public Font font;
        public int fontSize;
        public string name;
        public GUIStyle() { }
        public GUIStyle(GUIStyle other) { if (other != null) { font = other.font; fontSize = other.fontSize; name = other.name; } }

        /// <summary>A rough size: 8 by 16 pixels a character.</summary>
        public Vector2 CalcSize(GUIContent content)
        {
            var len = content == null || content.text == null ? 0 : content.text.Length;
            return new Vector2(8 * len, 16);
        }
    }

    public class GUISkin
    {
        public GUIStyle button = new GUIStyle(), label = new GUIStyle(), box = new GUIStyle();
    }

    public static class GUI
    {
        static readonly List<string> s_drawn = new List<string>();
        static readonly List<string> s_lastFrame = new List<string>();
        static string s_click;
        internal static string s_typed;
        static int s_clickIndex, s_seen;

        public static GUISkin skin = new GUISkin();
        public static Color color = Color.white;

        /// <summary>Host: the next button drawn with this text reports a click (index n from 1: the nth drawn in a frame).</summary>
        public static void QueueClick(string text, int index = 0) { s_click = text; s_clickIndex = index; }

        /// <summary>Host: the text is typed into the next text field drawn.</summary>
        public static void QueueText(string text) { s_typed = text; }

        /// <summary>Host: the labels and buttons drawn in the last frame.</summary>
        public static string[] DrawnLastFrame { get { return s_lastFrame.ToArray(); } }

        public static bool Button(Rect position, string text)
        {
            s_drawn.Add("[" + text + "]");
            if (s_click != text || ++s_seen < s_clickIndex) return false;
            s_click = null;
            return true;
        }

        public static void Box(Rect position, string text) { s_drawn.Add(text); }
        public static void Box(Rect position, GUIContent content, GUIStyle style) { s_drawn.Add(content.text); }
        public static void Label(Rect position, string text) { s_drawn.Add(text); }
        public static bool Toggle(Rect position, bool value, string text, GUIStyle style) { return Button(position, text) ? !value : value; }

        internal static void EndFrame()
        {
            s_seen = 0;
            s_lastFrame.Clear();
            s_lastFrame.AddRange(s_drawn);
            s_drawn.Clear();
        }
    }

    public static class GUILayout
    {
        static readonly Rect s_none = new Rect();
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        /// <summary>
        /// Returns the position unchanged, so there is no scrolling, unlike Unity.
        /// </summary>
        public static Vector2 BeginScrollView(Vector2 scrollPosition) { return scrollPosition; }
        public static void EndScrollView() { }
        public static void BeginVertical() { }
        public static void EndVertical() { }
        public static void BeginHorizontal() { }
        public static void EndHorizontal() { }
        public static void FlexibleSpace() { }
        public static bool Button(string text) { return GUI.Button(s_none, text); }
        public static void Label(string text) { GUI.Label(s_none, text); }
        public static string TextArea(string text)
        {
            text += GUI.s_typed;
            GUI.s_typed = null;
            GUI.Label(s_none, text);
            return text;
        }
    }
}
