// Stand-in for the iGUI library, not the library: the element types the game uses, written from
// the game's calls. Elements are MonoBehaviours on GameObjects; an element's container is the
// iGUIContainer on its transform's parent. Values are held and nothing is drawn; animations
// (fadeTo, moveTo, positionTo, scrollTo) apply their end state at once.
// A position or size between 0 (exclusive) and 1 (inclusive) is a fraction of the container:
// a size of 1 fills it, a position of 0.5 centres the element in the space left over.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace iGUI
{
    public delegate void iGUIEventCallback(iGUIElement caller);

    public enum iGUILayout { Free }

    public class iGUIElement : MonoBehaviour
    {
        bool m_enabled = true;
        internal RectOffset m_margin;
        internal int m_layer;
        internal Color m_color = Color.white;

        public GUIContent label = new GUIContent("");
        public GUIStyle style = new GUIStyle();
        public Rect positionAndSize = new Rect(0, 0, 1, 1);
        public bool passive;
        public int order;
        public float opacity = 1f;

        /// <summary>The element's own flag; it is shown only when its containers are enabled too.</summary>
        public new bool enabled { get { return m_enabled; } set { m_enabled = value; } }

        public iGUIContainer container
        {
            get { return transform.parent == null ? null : transform.parent.GetComponent<iGUIContainer>(); }
        }

        public iGUIRoot root
        {
            get
            {
                iGUIElement e = this;
                while (e.container != null) e = e.container;
                return e as iGUIRoot ?? iGUIRoot.instance;
            }
        }

        /// <summary>positionAndSize in pixels, relative to the container.</summary>
        public Rect rect
        {
            get
            {
                var c = container;
                Rect outer = c != null ? c.rect : new Rect(0, 0, Screen.width, Screen.height);
                var size = new Vector2(outer.width, outer.height);
                var p = positionAndSize;
                float w = IsFraction(p.width) ? p.width * size.x : p.width;
                float h = IsFraction(p.height) ? p.height * size.y : p.height;
                float x = IsFraction(p.x) ? p.x * (size.x - w) : p.x;
                float y = IsFraction(p.y) ? p.y * (size.y - h) : p.y;
                return new Rect(x, y, w, h);
            }
        }

        static bool IsFraction(float v) { return v > 0 && v <= 1; }

        internal bool IsShown
        {
            get { return this && m_enabled && gameObject.activeInHierarchy && (container == null || container.IsShown); }
        }

        internal bool IsInside(iGUIElement ancestor)
        {
            for (iGUIElement e = this; e != null; e = e.container) if (e == ancestor) return true;
            return false;
        }

        void Awake()
        {
            // Own copies, so an Instantiate'd clone does not share them with the original.
            label = new GUIContent(label == null ? "" : label.text, label == null ? null : label.image);
            style = new GUIStyle(style);
            Created();
        }

        internal virtual void Created() { }

        public void setEnabled(bool value) { enabled = value; }
        public void setPositionAndSize(Rect r) { positionAndSize = r; }
        public void setPosition(Vector2 p) { positionAndSize.x = p.x; positionAndSize.y = p.y; }
        public void setX(float x) { positionAndSize.x = x; }
        public void setY(float y) { positionAndSize.y = y; }
        public void setWidth(float w) { positionAndSize.width = w; }
        public void setHeight(float h) { positionAndSize.height = h; }
        public void setOrder(int value) { order = value; }
        public void setOpacity(float value) { opacity = value; }
        public void setMargin(RectOffset margin) { m_margin = margin; }
        public void setLayer(int layer) { m_layer = layer; }
        public void setColor(Color color) { m_color = color; }

        /// <summary>The rect in screen (GUI) pixels.</summary>
        public Rect getAbsoluteRect()
        {
            var r = rect;
            var c = container;
            if (c == null) return r;
            var a = c.getAbsoluteRect();
            var scroll = c is iGUIScrollView ? ((iGUIScrollView)c).scrollPosition : Vector2.zero;
            return new Rect(a.x + r.x - scroll.x, a.y + r.y - scroll.y, r.width, r.height);
        }

        // The rect is worked out when read, so there is nothing to refresh.
        public void refreshRect() { }
        public void refreshStyle() { }
        public void refreshAnimations() { }

        public void fadeTo(float targetOpacity, float time) { opacity = targetOpacity; }
        public void fadeTo(float targetOpacity, float time, float delay) { opacity = targetOpacity; }
        public void moveTo(Rect target, float time) { positionAndSize = target; }
        public void moveTo(Rect from, Rect to, float time) { positionAndSize = to; }
        public void positionTo(Vector2 target, float time) { setPosition(target); }
    }

    public class iGUIContainer : iGUIElement
    {
        public iGUILayout layout = iGUILayout.Free;
        public bool ignoreMouseOver;

        /// <summary>The child elements, in hierarchy order.</summary>
        public iGUIElement[] items
        {
            get
            {
                var list = new List<iGUIElement>();
                foreach (Transform child in transform)
                {
                    var e = child.GetComponent<iGUIElement>();
                    if (e) list.Add(e);
                }
                return list.ToArray();
            }
        }

        public T addElement<T>() where T : iGUIElement { return addElement<T>((string)null); }

        public T addElement<T>(Rect positionAndSize) where T : iGUIElement
        {
            var e = addElement<T>((string)null);
            e.positionAndSize = positionAndSize;
            return e;
        }

        public T addElement<T>(string name) where T : iGUIElement
        {
            var go = new GameObject(name ?? typeof(T).Name);
            go.transform.parent = transform;
            return (T)go.AddComponent(typeof(T));
        }

        public void removeElement(iGUIElement element)
        {
            if (element) Destroy(element.gameObject);
        }

        public void removeAll()
        {
            foreach (var e in items) removeElement(e);
        }
    }

    public class iGUIRoot : iGUIContainer
    {
        internal static readonly List<iGUIRoot> s_roots = new List<iGUIRoot>();
        static float s_dpiScale = 1f;

        /// <summary>The root created most recently that is still alive.</summary>
        public static iGUIRoot instance;

        /// <summary>Held for the host to set; the stand-in does no hit testing.</summary>
        public static iGUIElement mouseOverElement;

        public float dpiScale = 1f;

        public static Vector2 mousePositionGUI
        {
            get { return new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y); }
        }

        public static void setAllRootDpiScale(float scale)
        {
            s_dpiScale = scale;
            foreach (var r in s_roots) r.dpiScale = scale;
        }

        public void refresh() { }

        internal override void Created()
        {
            dpiScale = s_dpiScale;
            s_roots.Remove(this);
            s_roots.Add(this);
            instance = this;
        }

        void OnDestroy()
        {
            s_roots.Remove(this);
            instance = s_roots.LastOrDefault();
        }
    }

    public class iGUIPanel : iGUIContainer { }

    public class iGUIListBox : iGUIContainer { }

    public class iGUIWindow : iGUIContainer
    {
        public bool isModal;
        public bool autoPadding = true;
        public RectOffset padding = new RectOffset();

        /// <summary>Puts the window in front of its siblings (at once, not at the end of the frame).</summary>
        public void bringToFrontLate()
        {
            var c = container;
            if (c == null) return;
            order = c.items.Where(e => e != this).Select(e => e.order).DefaultIfEmpty(0).Max() + 1;
        }
    }

    public class iGUIScrollView : iGUIContainer
    {
        public Vector2 scrollPosition;
        public float areaWidth, areaHeight;

        public void scrollTo(Vector2 position, float time) { scrollPosition = position; }
    }

    /// <summary>Base of the game's own containers: the hooks run as the container is created and drawn.</summary>
    public class iGUICustomContainer : iGUIContainer
    {
        /// <summary>The inner area, in pixels.</summary>
        public Rect containerRect { get { return rect; } }

        public virtual void onCreate() { }
        protected virtual void beforeInitItems() { }
        protected virtual void afterInitItems() { }
        protected virtual void beforeDrawItems() { }
        protected virtual void afterDrawItems() { }

        /// <summary>A fresh style named after the asked one (there is no skin to copy from).</summary>
        public GUIStyle getCopyStyle(string styleName, string fallbackStyleName)
        {
            return new GUIStyle { name = styleName ?? fallbackStyleName };
        }

        internal override void Created()
        {
            onCreate();
            beforeInitItems();
            afterInitItems();
        }

        void OnGUI()
        {
            if (!IsShown) return;
            beforeDrawItems();
            afterDrawItems();
        }
    }

    /// <summary>Holds one smart object: its first child element.</summary>
    public class iGUISmartObjectHolder : iGUIContainer
    {
        /// <summary>The held smart object's element; with no layout, a blank container made on first use.</summary>
        public iGUIElement GetInstance() { return items.FirstOrDefault() ?? addElement<iGUIContainer>(name + "Instance"); }
    }

    public class iGUILabel : iGUIElement
    {
        public Color labelColor = Color.white;
        public Color shadowColor = Color.black;
    }

    public class iGUIButton : iGUIElement
    {
        public iGUIEventCallback clickCallback;
    }

    public class iGUIImage : iGUIElement
    {
        public Texture image;
        public ScaleMode scaleMode = ScaleMode.StretchToFill;
        public iGUIEventCallback clickCallback;
    }

    public class iGUIProgressBar : iGUIElement
    {
        public float value, min, max = 1f;
    }

    public class iGUIKnob : iGUIElement
    {
        public float value;
        public iGUIEventCallback valueChangeCallback;

        /// <summary>Sets the value and, when it changed, calls valueChangeCallback.</summary>
        public void setValue(float newValue)
        {
            bool changed = newValue != value;
            value = newValue;
            if (changed && valueChangeCallback != null) valueChangeCallback(this);
        }
    }
}
