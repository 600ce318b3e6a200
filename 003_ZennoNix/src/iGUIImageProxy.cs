/*
 * Shows one texture inside a GUI container, taken from a catalog asset, a URL, Resources or a
 * ready Texture2D, with a chosen anchor and scale mode. Static factories add a new proxy to a
 * container and start the load. The Load and Set methods record anchor and scale mode, bump a
 * token and send the result to HandleTextureLoadedEvent. That method applies a texture only if its
 * token is still the latest, so a slow load cannot overwrite a newer image, and then sizes a child
 * image created on first use. OnDestroy sets a flag so late callbacks are ignored.
 */
using System;
using log4net;
using ZennoNix.Catalog.XMLModel;
using ZennoNix.Resources;
using UnityEngine;
using iGUI;

public class iGUIImageProxy : iGUICustomContainer {
    /// <summary>
    /// Picks where HandleTextureLoadedEvent places the child image.
    /// </summary>
    public enum AnchorPosition
    {
        TopLeft,
        CenterRight,
        Center
    }

    public enum ScaleMode
    {
        NoScale,                    // The image proxy will not be scaled and this image will not be scaled
        StretchToFill,              // The image proxy need to be set. This image will be scale to the proxy's size
        ScaleAndCrop,               // The image proxy need to be set. The ratio of this image will be preserved and this image will be scale until it fits in - cropping will be done
        /// <summary>
        /// Keeps the image's ratio and fits it to the proxy's size.
        /// </summary>
        ScaleToFit,
        ScaleToFitOrOriginal,       // No scaling will be done (NoScale) if the image fits in the image proxy, otherwise ScaleToFit
    }

    private static readonly ILog LOG = LogManager.GetLogger(typeof(iGUIImageProxy));

    /// <summary>
    /// The proxy starts at Rect(0, 0, 1, 1) inside the container; its child image is added and
    /// sized only when a load is handled.
    /// </summary>
    public static iGUIImageProxy CreateImageProxy(iGUIContainer container)
    {
        return container.addElement<iGUIImageProxy>(new Rect(0, 0, 1, 1));
    }

    public static iGUIImageProxy CreateImageProxyFromAsset(Asset asset, iGUIContainer container)
    {
        // Shorter overloads default to TopLeft and NoScale.
        return CreateImageProxyFromAsset(asset, container, AnchorPosition.TopLeft, ScaleMode.NoScale);
    }

    public static iGUIImageProxy CreateImageProxyFromAsset(Asset asset, iGUIContainer container, AnchorPosition anchor, ScaleMode scaleMode)
    {
        iGUIImageProxy imageProxy = iGUIImageProxy.CreateImageProxy(container);
        imageProxy.LoadImageFromAsset(asset, anchor, scaleMode);
        return imageProxy;
    }

    public static iGUIImageProxy CreateImageProxyFromURL(string url, iGUIContainer container)
    {
        return CreateImageProxyFromURL(url, container, AnchorPosition.TopLeft, ScaleMode.NoScale);
    }

    public static iGUIImageProxy CreateImageProxyFromURL(string url, iGUIContainer container, AnchorPosition anchor, ScaleMode scaleMode)
    {
        iGUIImageProxy imageProxy = iGUIImageProxy.CreateImageProxy(container);
        // No failure callback is passed, so a failed URL load just leaves the proxy empty.
        imageProxy.LoadImageFromURL(url, anchor, scaleMode, null);
        return imageProxy;
    }

    public static iGUIImageProxy CreateImageProxyFromResources(string path, iGUIContainer container)
    {
        return CreateImageProxyFromResources(path, container, AnchorPosition.TopLeft, ScaleMode.NoScale);
    }

    public static iGUIImageProxy CreateImageProxyFromResources(string path, iGUIContainer container, AnchorPosition anchor, ScaleMode scaleMode)
    {
        iGUIImageProxy imageProxy = iGUIImageProxy.CreateImageProxy(container);
        imageProxy.LoadImageFromResources(path, anchor, scaleMode);
        return imageProxy;
    }

    public static iGUIImageProxy CreateImageProxyFromTexture2D(Texture2D texture, iGUIContainer container)
    {
        return CreateImageProxyFromTexture2D(texture, container, AnchorPosition.TopLeft, ScaleMode.NoScale);
    }

    public static iGUIImageProxy CreateImageProxyFromTexture2D(Texture2D texture, iGUIContainer container, AnchorPosition anchor, ScaleMode scaleMode)
    {
        iGUIImageProxy imageProxy = iGUIImageProxy.CreateImageProxy(container);
        imageProxy.SetImageFromTexture(texture, anchor, scaleMode);
        return imageProxy;
    }

    private iGUIImageProxy.AnchorPosition m_anchor;
    private iGUIImageProxy.ScaleMode m_scaleMode;
    /// <summary>
    /// Incremented by every load and by SetNoImage. Async callbacks capture the value at request
    /// time and are ignored once it has moved on. Example: request A gets token 2 and request B
    /// token 4; if A finishes after B, 2 ≠ 4 and A's texture is dropped.
    /// </summary>
    private int m_loaderToken;
    /// <summary>
    /// Set in OnDestroy; once true, HandleTextureLoadedEvent returns without doing anything.
    /// </summary>
    private bool m_destroyed;

    /// <summary>
    /// Created on first use inside HandleTextureLoadedEvent and reused for each later image.
    /// </summary>
    private iGUIImage m_image;

    public void LoadImageFromAsset(Asset asset)
    {
        LoadImageFromAsset(asset, AnchorPosition.TopLeft, ScaleMode.NoScale);
    }

    public void LoadImageFromAsset(Asset asset, AnchorPosition anchor, ScaleMode scaleMode)
    {
        m_anchor = anchor;
        m_scaleMode = scaleMode;
        if (null != asset)
        {
            // Clears the current image at once, so the old picture is not shown while the new one
            // loads. SetNoImage bumps the token itself, hence the second increment.
            SetNoImage();
            m_loaderToken++;
            int loaderTokenCopy = m_loaderToken;
            // The result may arrive after later loads or after the proxy is destroyed; the
            // captured token decides whether it is still wanted.
            ResourceManager.Instance.LoadTextureAsyncFromAsset(asset, delegate(string loadedAsset, Texture2D texture)
            {
                HandleTextureLoadedEvent(loaderTokenCopy, texture);
            });
        }
        else
        {
            SetNoImage();
        }
    }

    public void LoadImageFromURL(string url, Action failedCallback)
    {
        LoadImageFromURL(url, AnchorPosition.TopLeft, ScaleMode.NoScale, failedCallback);
    }

    public void LoadImageFromURL(string url)
    {
        LoadImageFromURL(url, AnchorPosition.TopLeft, ScaleMode.NoScale, null);
    }

    public void LoadImageFromURL(string url, AnchorPosition anchor, ScaleMode scaleMode, Action failedCallback)
    {
        m_anchor = anchor;
        m_scaleMode = scaleMode;
        if (null != url)
        {
            SetNoImage();
            m_loaderToken++;
            int loaderTokenCopy = m_loaderToken;
            // failedCallback goes straight to ResourceManager; on failure the proxy stays empty
            // from SetNoImage.
            ResourceManager.Instance.LoadTextureAsyncFromURL(url, delegate(string asset, Texture2D texture)
            {
                HandleTextureLoadedEvent(loaderTokenCopy, texture);
            }, failedCallback);
        }
        else
        {
            SetNoImage();
        }
    }

    public void LoadImageFromResources(string path)
    {
        LoadImageFromResources(path, AnchorPosition.TopLeft, ScaleMode.NoScale);
    }

    public void LoadImageFromResources(string path, AnchorPosition anchor, ScaleMode scaleMode)
    {
        m_anchor = anchor;
        m_scaleMode = scaleMode;
        if (null != path)
        {
            // Resources.Load is synchronous, so there is no need to clear first; a missing texture
            // arrives as null and empties the image.
            m_loaderToken++;
            Texture2D texture = Resources.Load(path, typeof(Texture2D)) as Texture2D;
            HandleTextureLoadedEvent(m_loaderToken, texture);
        }
        else
        {
            SetNoImage();
        }
    }

    public void SetImageFromTexture(Texture2D texture)
    {
        SetImageFromTexture(texture, AnchorPosition.TopLeft, ScaleMode.NoScale);
    }

    public void SetImageFromTexture(Texture2D texture, AnchorPosition anchor, ScaleMode scaleMode)
    {
        m_anchor = anchor;
        m_scaleMode = scaleMode;
        // A null texture has the same effect as SetNoImage.
        if (null != texture)
        {
            m_loaderToken++;
            HandleTextureLoadedEvent(m_loaderToken, texture);
        }
        else
        {
            SetNoImage();
        }
    }

    public void SetNoImage()
    {
        m_loaderToken++;
        HandleTextureLoadedEvent(m_loaderToken, null);
    }

    /// <summary>
    /// Applies the texture only for the current token, positions and sizes the child image, and
    /// treats a null texture as clearing the image while keeping the child element.
    /// </summary>
    private void HandleTextureLoadedEvent(int loaderToken, Texture2D texture)
    {
        if (m_destroyed) return;   // Might happen if an async load completes after the image was destroyed.
        if (m_loaderToken == loaderToken)
        {
            if (m_image == null)
            {
                m_image = base.addElement<iGUIImage>();
                m_image.passive = true;
            }

            // Assigned before the null check, so a null texture empties the child and skips
            // positioning.
            m_image.image = texture;
            if (null != texture)
            {
                Vector2 anchor = new Vector2(0, 0);
                if (m_anchor == AnchorPosition.Center)
                {
                    anchor = new Vector2(0.5f, 0.5f);
                }
                else if (m_anchor == AnchorPosition.CenterRight)
                {
                    // Here x is in pixels, taken from the proxy's width: a 200-wide proxy with a
                    // 50-wide texture gives x = 150, while y stays 0.5.
                    anchor = new Vector2(this.rect.width - texture.width, 0.5f);
                }
                else if (m_anchor == AnchorPosition.TopLeft)
                {
                    anchor = new Vector2(0.0f, 0.0f);
                }
                else
                {
                    IxleNor.Debug.Assert(false, "Unexpected AnchorPosition: " + m_anchor);
                }

                bool stretching = false;
                // NoScale uses UnityEngine's ScaleToFit but sizes the child to the texture's pixel
                // size, so nothing gets resized.
                switch (m_scaleMode)
                {
                    case ScaleMode.NoScale:
                        m_image.scaleMode = UnityEngine.ScaleMode.ScaleToFit;
                        stretching = false;
                        break;
                    case ScaleMode.ScaleAndCrop:
                        m_image.scaleMode = UnityEngine.ScaleMode.ScaleAndCrop;
                        stretching = true;
                        break;
                    case ScaleMode.ScaleToFit:
                        m_image.scaleMode = UnityEngine.ScaleMode.ScaleToFit;
                        stretching = true;
                        break;
                    case ScaleMode.StretchToFill:
                        m_image.scaleMode = UnityEngine.ScaleMode.StretchToFill;
                        stretching = true;
                        break;
                    case ScaleMode.ScaleToFitOrOriginal:
                        m_image.scaleMode = UnityEngine.ScaleMode.ScaleToFit;
                        // Example: in a 100×100 container, a 120×80 texture is wider than the
                        // container and is scaled to fit, while a 64×64 texture keeps its own
                        // size.
                        Rect containerRect = this.containerRect;
                        if (containerRect.width < texture.width || containerRect.height < texture.height)
                        {
                            stretching = true;
                        }
                        else
                        {
                            stretching = false;
                        }
                        break;
                    default:
                        LOG.Error("Scale mode not implemented");
                        break;
                }
                // Stretching modes give the child a 1×1 size; otherwise the child takes the
                // texture's pixel width and height.
                if (stretching)
                {
                    m_image.setPositionAndSize(new Rect(anchor.x, anchor.y, 1, 1));     // This will scale to fit...
                }
                else
                {
                    m_image.setPositionAndSize(new Rect(anchor.x, anchor.y, texture.width, texture.height));
                }
            }
            // Runs even for a null texture, so a cleared child is refreshed too.
            m_image.refreshRect();
        }
    }

    /// <summary>
    /// Callbacks from loads still pending can arrive after this; the flag turns them into no-ops.
    /// </summary>
    void OnDestroy()
    {
        m_destroyed = true;
    }
}
