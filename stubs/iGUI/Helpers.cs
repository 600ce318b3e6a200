// Stand-in for the iGUI library, not the library: the loading indicator and the host's view of the
// GUI (what is shown, and a click).
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace iGUI
{
    public enum iGUILoading { indicator }

    public static class iGUILoadingHelper
    {
        static iGUIElement s_indicator;

        /// <summary>A label under the current root (made when first asked for), hidden until showLoading.</summary>
        public static iGUIElement indicator
        {
            get
            {
                if (s_indicator) return s_indicator;
                var root = iGUIRoot.instance;
                if (root) s_indicator = root.addElement<iGUILabel>("loadingIndicator");
                else s_indicator = (iGUIElement)new GameObject("loadingIndicator").AddComponent(typeof(iGUILabel));
                s_indicator.label.text = "Loading...";
                s_indicator.order = int.MaxValue;
                s_indicator.enabled = false;
                return s_indicator;
            }
        }

        public static void showLoading(iGUILoading kind, float time) { indicator.enabled = true; }

        public static void hideLoading() { if (s_indicator) s_indicator.enabled = false; }
    }

    /// <summary>For the player stand-in (the host); the game never calls it.</summary>
    public static class iGUIHost
    {
        /// <summary>
        /// The shown elements (each enabled with all its containers), root downward, depth-first,
        /// children in draw order (by order, then creation). Roots in the order they were created.
        /// </summary>
        public static iGUIElement[] ShownElements()
        {
            var list = new List<iGUIElement>();
            foreach (var r in iGUIRoot.s_roots.ToArray()) if (r.IsShown) Walk(r, list);
            return list.ToArray();
        }

        static void Walk(iGUIElement e, List<iGUIElement> list)
        {
            list.Add(e);
            var c = e as iGUIContainer;
            if (c == null) return;
            foreach (var child in c.items.OrderBy(i => i.order))
                if (child.enabled && child.gameObject.activeSelf) Walk(child, list);
        }

        /// <summary>The topmost modal window among these shown elements, or null.</summary>
        public static iGUIElement ModalWindow(iGUIElement[] shown)
        {
            return shown.LastOrDefault(e => e is iGUIWindow && ((iGUIWindow)e).isModal);
        }

        /// <summary>An element takes no clicks while it or one of its containers is passive.</summary>
        static bool IsPassive(iGUIElement e)
        {
            for (; e != null; e = e.container) if (e.passive) return true;
            return false;
        }

        /// <summary>
        /// A click action set in the GUI designer: the method NAME_Click of a script on the
        /// button's own object or on one above it, taking the button.
        /// </summary>
        static iGUIEventCallback DesignerClickHandler(iGUIElement button)
        {
            for (var t = button.transform; t != null; t = t.parent)
                foreach (var script in t.gameObject.GetComponents<MonoBehaviour>())
                {
                    var method = script.GetType().GetMethod(button.name + "_Click", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    var parameters = method == null ? null : method.GetParameters();
                    if (parameters != null && parameters.Length == 1 && parameters[0].ParameterType.IsInstanceOfType(button))
                        return caller => method.Invoke(script, new object[] { caller });
                }
            return null;
        }

        /// <summary>
        /// Clicks the shown element of that name that has a clickCallback and is not passive, as a
        /// player could: the topmost one (last drawn), and while a modal window is shown only inside
        /// the topmost modal window. Returns whether a callback was called. An exception from the
        /// callback is logged, as Unity does.
        /// </summary>
        public static bool Click(string name) { return Click(name, 0); }

        /// <summary>
        /// As Click(name), but index n (from 1) takes the nth shown element of that name, in
        /// ShownElements order. With no element of that name, a button with that text (its own
        /// label, or a shown label beside it in its container) is clicked.
        /// </summary>
        public static bool Click(string name, int index)
        {
            return Click(e => e.name == name, index) || Click(e => e is iGUIButton && (e.label.text == name
                || (e.container != null && e.container.items.Any(l => l is iGUILabel && l.IsShown && l.label.text == name))), index);
        }

        static bool Click(Func<iGUIElement, bool> match, int index)
        {
            var shown = ShownElements();
            var modal = ModalWindow(shown);
            foreach (var e in index > 0 ? shown.Where(match).Skip(index - 1).Take(1) : shown.Reverse())
            {
                var callback = e is iGUIButton ? ((iGUIButton)e).clickCallback
                    : e is iGUIImage ? ((iGUIImage)e).clickCallback : null;
                if (callback == null && e is iGUIButton) callback = DesignerClickHandler(e);
                if (!match(e) || IsPassive(e) || callback == null || (modal != null && !e.IsInside(modal))) continue;
                try { callback(e); }
                catch (Exception ex) { UnityEngine.Debug.LogException(ex is TargetInvocationException ? ex.InnerException : ex); }
                return true;
            }
            return false;
        }
    }
}

