using UnityEngine;
using ZennoNix;

namespace iGUI
{
    /// <summary>
    /// Helpers on iGUI elements. Positions and sizes given in pixels are "fixed": iGUI reads a
    /// value between 0 (exclusive) and 1 (inclusive) as a fraction of the container, so such a
    /// pixel value is moved out of that range.
    /// </summary>
    public static class iGUIExtensions
    {
        public static void RemoveFromParent(this iGUIElement element)
        {
            iGUIContainer parent = element.GetParentContainer();
            if (parent != null)
            {
                parent.removeElement(element);
            }
            else
            {
                Object.Destroy(element.gameObject);
            }
        }

        public static iGUIContainer GetParentContainer(this iGUIElement element)
        {
            return element.container;
        }

        /// <summary>
        /// A point in screen (GUI) pixels given in the element's own coordinates, where its
        /// children are placed (a scroll view's are scrolled).
        /// </summary>
        public static Vector2 PointToClient(this iGUIElement element, Vector2 screenPoint)
        {
            Rect absolute = element.getAbsoluteRect();
            return new Vector2(screenPoint.x - absolute.x, screenPoint.y - absolute.y) + GetScrollPosition(element);
        }

        /// <summary>
        /// The inverse of PointToClient.
        /// </summary>
        public static Vector2 PointToScreen(this iGUIElement element, Vector2 clientPoint)
        {
            Rect absolute = element.getAbsoluteRect();
            return new Vector2(clientPoint.x + absolute.x, clientPoint.y + absolute.y) - GetScrollPosition(element);
        }

        public static void SetPositionFixed(this iGUIElement element, Vector2 position)
        {
            element.setPosition(new Vector2(Fixed(position.x), Fixed(position.y)));
        }

        public static void SetPositionAndSizeFixed(this iGUIElement element, Rect positionAndSize)
        {
            element.setPositionAndSize(new Rect(Fixed(positionAndSize.x), Fixed(positionAndSize.y),
                                                Fixed(positionAndSize.width), Fixed(positionAndSize.height)));
        }

        /// <summary>
        /// Shrinks (or grows) the width to the content: a label's text and image, an image's
        /// texture, a container's shown children.
        /// </summary>
        public static void CollapseWidth(this iGUIElement element)
        {
            element.setWidth(Fixed(GetContentSize(element).x));
        }

        public static void CollapseWidthAndHeight(this iGUIElement element)
        {
            Vector2 size = GetContentSize(element);
            element.setWidth(Fixed(size.x));
            element.setHeight(Fixed(size.y));
        }

        public static void AdjustImageSizeByTextureSize(this iGUIImage image)
        {
            iGUIZennoNixHelper.AdjustImageSizeByTextureSize(image);
        }

        /// <summary>
        /// Whether the mouse is over the element or one of the elements inside it.
        /// </summary>
        public static bool IsMouseOverWithChildren(this iGUIElement element)
        {
            for (iGUIElement e = iGUIRoot.mouseOverElement; e != null; e = e.container)
            {
                if (e == element)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Whether the element takes no input: it or one of its containers is passive.
        /// </summary>
        public static bool IsActuallyPassive(this iGUIElement element)
        {
            for (iGUIElement e = element; e != null; e = e.container)
            {
                if (e.passive)
                {
                    return true;
                }
            }
            return false;
        }

        private static Vector2 GetScrollPosition(iGUIElement element)
        {
            iGUIScrollView scrollView = element as iGUIScrollView;
            return scrollView != null ? scrollView.scrollPosition : Vector2.zero;
        }

        private static float Fixed(float pixels)
        {
            if (pixels > 0 && pixels <= 1)
            {
                return pixels < 0.5f ? 0 : 1.01f;
            }
            return pixels;
        }

        private static Vector2 GetContentSize(iGUIElement element)
        {
            iGUILabel label = element as iGUILabel;
            if (label != null)
            {
                Vector2 size = label.style.CalcSize(label.label);
                Texture icon = label.label.image;
                if (icon != null)
                {
                    size.x += icon.width;
                    size.y = Mathf.Max(size.y, icon.height);
                }
                return size;
            }

            iGUIImage image = element as iGUIImage;
            if (image != null)
            {
                return image.image != null ? new Vector2(image.image.width, image.image.height) : Vector2.zero;
            }

            iGUIContainer container = element as iGUIContainer;
            if (container != null)
            {
                // The children's far edges, in the container's own pixels.
                Vector2 size = Vector2.zero;
                foreach (iGUIElement child in container.items)
                {
                    if (child.enabled)
                    {
                        Rect r = child.rect;
                        size.x = Mathf.Max(size.x, r.xMax);
                        size.y = Mathf.Max(size.y, r.yMax);
                    }
                }
                return size;
            }

            return new Vector2(element.rect.width, element.rect.height);
        }
    }
}
