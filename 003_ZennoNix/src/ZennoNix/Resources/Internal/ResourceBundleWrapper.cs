/*
 * Loads assets for a single request: textures or objects from built-in Resources, images from a
 * URL, or whole asset bundles. Remote bundles are fetched over http(s) through the versioned WWW
 * cache, and scenes load from Resources or from a bundle. Callers register per-path handlers
 * through the Subscribe methods. Bundle coroutines pass loaded assets to the cache events and to
 * the matching handlers. DestroyAndNotify then hands the handlers still waiting to
 * ResourceManager's cache and destroys the component. Scene loads keep the component until
 * UnloadLoadedSceneBundle, while Update merges download and scene-load progress into one 0–1
 * figure for progress listeners.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using log4net;
using UnityEngine;

namespace ZennoNix.Resources.Internal
{
    public class ResourceBundleWrapper : MonoBehaviour
    {
        /// <summary>
        /// Share of the overall scene progress given to the bundle download; the scene load fills
        /// the remaining 0.3. A scene loaded from Resources has no download phase and uses the
        /// whole range.
        /// </summary>
        const float NetworkLoadingShare = 0.7f;

        private static ILog LOG = LogManager.GetLogger(typeof(ResourceBundleWrapper));

        #region Event
        /// <summary>
        /// Raised from DestroyAndNotify with this wrapper as argument, before waiting subscribers
        /// are handed to ResourceManager and the component is destroyed.
        /// </summary>
        public event ResourceManager.DestroyEventHandler RaiseDestroyEvent;
        /// <summary>
        /// Raised for each texture loaded from a bundle, including ones no subscriber asked for. It
        /// is invoked directly, so a listener must be attached before LoadTextureAsyncFromBundle
        /// runs.
        /// </summary>
        public event ResourceManager.TextureLoadedEventHandler RaiseTextureLoadedForCacheEvent;
        /// <summary>
        /// Raised for each object loaded from a bundle; like the texture event it is invoked
        /// directly and needs a listener before LoadObjectAsyncFromBundle runs.
        /// </summary>
        public event ResourceManager.ObjectLoadedEventHandler RaiseObjectLoadedForCacheEvent;
        /// <summary>
        /// Receives values from 0 to 1. LoadLevelAsync sends 1 at the end and then clears every
        /// listener, so each scene load must add its handler again.
        /// </summary>
        public event ResourceManager.SceneLoadingProgressEventHandler RaiseSceneLoadingProgress;
        #endregion

        private AssetBundle bundle;
        /// <summary>
        /// Non-null only while LoadBundleFromWWW is downloading, so Update can report download
        /// progress.
        /// </summary>
        private WWW m_loader;
        /// <summary>
        /// Non-null only while LoadLevelAsync is running.
        /// </summary>
        private AsyncOperation m_sceneLoader;
        /// <summary>
        /// True when the scene has no download phase, so its load progress spans 0–1 instead of
        /// starting at NetworkLoadingShare.
        /// </summary>
        private bool m_loadingSceneFromRes;
        /// <summary>
        /// Per asset path, the combined handlers still waiting for that texture. Entries are
        /// removed once delivered from the bundle, and whatever remains is offered to
        /// ResourceManager in DestroyAndNotify.
        /// </summary>
        private Dictionary<string, ResourceManager.TextureLoadedEventHandler> m_textureLoadedSubscribers = new Dictionary<string, ResourceManager.TextureLoadedEventHandler>();
        private Dictionary<string, ResourceManager.ObjectLoadedEventHandler> m_objectLoadedSubscribers = new Dictionary<string, ResourceManager.ObjectLoadedEventHandler>();
        /// <summary>
        /// URL of the bundle being cached; in this class it is read only by DestroyAndNotify's log
        /// line.
        /// </summary>
        public string LoadedBundle { get; set; }

        #region MonoBehaviour Methods
        public void Update()
        {
            // Progress is polled once per frame and only while someone listens; the download maps
            // onto 0 to NetworkLoadingShare.
            if (null != RaiseSceneLoadingProgress)
            {
                if (null != m_loader && !m_loader.isDone)
                {
                    RaiseSceneLoadingProgress(m_loader.progress * NetworkLoadingShare);
                }

                if (null != m_sceneLoader && !m_sceneLoader.isDone)
                {
                    // Example: a download at 0.5 reports 0.35. A bundle scene load at 0.5 reports
                    // 0.7 + 0.5 × 0.3 = 0.85, while the same scene from Resources reports 0.5.
                    float loaderProgressOffset = m_loadingSceneFromRes ? 0 : NetworkLoadingShare;
                    RaiseSceneLoadingProgress(loaderProgressOffset + m_sceneLoader.progress * (1 - loaderProgressOffset));
                }
            }
        }
        #endregion

        #region ResourceLoader implementation
        /// <summary>
        /// Runs synchronously despite its name. The texture is read from Resources at once, the
        /// handler runs only on success, and the component is destroyed before returning.
        /// </summary>
        public void LoadTextureAsyncFromMainBundle(Catalog.XMLModel.Asset path, ResourceManager.TextureLoadedEventHandler handler)
        {
            LOG.Debug("Loading texture from main bundle " + path.Path);
            LoadTextureFromMainBundle(path, handler);
        }
        /// <summary>
        /// Handlers are attached per asset through SubscribeForTextureLoading. assetsInBundle lists
        /// the assets to load into the cache even when no one has subscribed to them.
        /// </summary>
        public void LoadTextureAsyncFromBundle(string bundleURL, IEnumerable<string> assetsInBundle)
        {
            LOG.Debug("Loading whole bundle to cache " + bundleURL);
            this.LoadedBundle = bundleURL;
            StartCoroutine(LoadTextureFromBundle(bundleURL, assetsInBundle));
        }
        public void LoadTextureAsyncFromURL(string url, ResourceManager.TextureLoadedEventHandler handler, Action failedCallback)
        {
            LOG.Debug("Loading texture from URL " + url);
            // An 8×8 placeholder. LoadTextureFromImage treats a texture still at 8×8 after loading
            // as one that could not be decoded.
            Texture2D texture = new Texture2D(8, 8, TextureFormat.DXT5, false, true);
            StartCoroutine(LoadTextureFromImage(url, texture, handler, failedCallback));
        }
        public void SubscribeForTextureLoading(Catalog.XMLModel.Asset asset, ResourceManager.TextureLoadedEventHandler handler)
        {
            LOG.Debug("Subscribing for texture notification " + asset.Path);
            // Repeated subscriptions to one path are combined into one multicast delegate, so a
            // handler added twice runs twice.
            if (m_textureLoadedSubscribers.ContainsKey(asset.Path))
            {
                m_textureLoadedSubscribers[asset.Path] += handler;
            }
            else
            {
                m_textureLoadedSubscribers.Add(asset.Path, handler);
            }
        }

        /// <summary>
        /// Runs synchronously like the texture variant, but the handler is called even when
        /// Resources.Load finds nothing.
        /// </summary>
        public void LoadObjectAsyncFromMainBundle(Catalog.XMLModel.Asset path, ResourceManager.ObjectLoadedEventHandler handler)
        {
            LOG.Debug("Loading object from main bundle " + path.Path);
            LoadObjectFromMainBundle(path, handler);
        }
        public void LoadObjectAsyncFromBundle(string bundleURL, IEnumerable<string> assetsInBundle)
        {
            LOG.Debug("Loading whole bundle to cache " + bundleURL);
            this.LoadedBundle = bundleURL;
            StartCoroutine(LoadObjectFromBundle(bundleURL, assetsInBundle));
        }
        public void SubscribeForObjectLoading(Catalog.XMLModel.Asset asset, ResourceManager.ObjectLoadedEventHandler handler)
        {
            LOG.Debug("Subscribing for object notification " + asset.Path);
            if (m_objectLoadedSubscribers.ContainsKey(asset.Path))
            {
                m_objectLoadedSubscribers[asset.Path] += handler;
            }
            else
            {
                m_objectLoadedSubscribers.Add(asset.Path, handler);
            }
        }

        /// <summary>
        /// The handler stays attached until LoadLevelAsync finishes; this path does not destroy the
        /// component.
        /// </summary>
        public void LoadLevelAsyncFromResources(string sceneName, ResourceManager.SceneLoadingProgressEventHandler handler)
        {
            this.RaiseSceneLoadingProgress += handler;

            m_loadingSceneFromRes = true;
            StartCoroutine(LoadLevelAsync(sceneName));
        }

        public void LoadLevelAsyncFromBundle(string sceneName, string bundleURL, ResourceManager.SceneLoadingProgressEventHandler handler)
        {
            this.RaiseSceneLoadingProgress += handler;

            // An empty URL means a built-in scene, loaded the same way as in
            // LoadLevelAsyncFromResources.
            if (bundleURL.Equals(string.Empty))
            {
                m_loadingSceneFromRes = true;
                StartCoroutine(LoadLevelAsync(sceneName));
            }
            else
            {
                // Spaces are percent-encoded before the URL is used for the request and as the
                // download cache key.
                bundleURL = bundleURL.Replace(" ", "%20");
                m_loadingSceneFromRes = false;
                this.StartCoroutine(this.LoadSceneFromBundle(bundleURL, sceneName));
            }
        }

        private IEnumerator LoadLevelAsync(string sceneName)
        {
            // The operation is kept in a field so Update can poll its progress.
            m_sceneLoader = Application.LoadLevelAsync(sceneName);
            yield return m_sceneLoader;

            m_sceneLoader = null;
            // Listeners get a final 1 and are then all removed.
            RaiseSceneLoadingProgress(1);
            RaiseSceneLoadingProgress = null;
        }

        /// <summary>
        /// Unload(false) frees the bundle itself but keeps assets already loaded from it, such as
        /// the running scene's objects; the component is then destroyed.
        /// </summary>
        public void UnloadLoadedSceneBundle()
        {
            if (null != this.bundle)
            {
                bundle.Unload(false);
                this.bundle = null;
            }
            DestroyAndNotify();
        }
        #endregion

        #region Asynchronous load operations
        private IEnumerator LoadSceneFromBundle(string bundleURL, string sceneName)
        {
            // Remote bundles go through the version-keyed download cache; any other URL is opened
            // with a WWW whose assetBundle is read right away.
            if (bundleURL.StartsWith("http://") || bundleURL.StartsWith("https://"))
            {
                yield return this.StartCoroutine(this.LoadBundleFromWWW(bundleURL));
            }
            else
            {
                WWW loader = new WWW(bundleURL);
                bundle = loader.assetBundle;
            }

            // A null bundle here means the download reported an error or the local read returned
            // none; in that case the session is ended through EmergencyLogout.
            if (null != bundle)
            {
                yield return this.StartCoroutine(this.LoadLevelAsync(sceneName));
            }
            else
            {
                LOG.Debug("Unable to load scene bundle at " + bundleURL);
                GameObjectGameSingleton<UserSessionManager>.GetInstance().EmergencyLogout();
            }

        }
        private IEnumerator LoadTextureFromBundle(string bundleURL, IEnumerable<string> assetsInBundle)
        {
            LOG.Debug("Caching bundle with url " + bundleURL);

            if (bundleURL.StartsWith("http://") || bundleURL.StartsWith("https://"))
            {
                yield return this.StartCoroutine(this.LoadBundleFromWWW(bundleURL));
            }
            else
            {
                WWW loader = new WWW(bundleURL);
                bundle = loader.assetBundle;
            }

            if (null != bundle)
            {
                // Enumerating a copy lets handlers, and SubscribeForTextureLoading calls made
                // during the yields, change m_textureLoadedSubscribers without breaking the
                // enumeration. For the same reason, delivered paths are removed only after the
                // loop.
                Dictionary<string, ResourceManager.TextureLoadedEventHandler> subscribers =
                    new Dictionary<string, ResourceManager.TextureLoadedEventHandler>(m_textureLoadedSubscribers);
                List<string> assetsToRemoveFromCache = new List<string>();

                foreach (string asset in subscribers.Keys)
                {
                    if (bundle.Contains(asset))
                    {
                        AssetBundleRequest bundleRequest = bundle.LoadAsync(asset, typeof(Texture2D));
                        yield return bundleRequest;

                        if (null != bundleRequest.asset)
                        {
                            RaiseTextureLoadedForCacheEvent(asset, bundleRequest.asset as Texture2D);
                            m_textureLoadedSubscribers[asset](asset, bundleRequest.asset as Texture2D);
                            assetsToRemoveFromCache.Add(asset);
                        }
                        else
                        {
                            LOG.Debug("Unable to load resource from bundle " + asset + "@" + bundleURL);
                        }
                    }
                }

                // Paths removed here will not be offered to ResourceManager again by
                // DestroyAndNotify.
                foreach (string asset in assetsToRemoveFromCache) m_textureLoadedSubscribers.Remove(asset);

                // Second pass: loads the remaining listed assets into the cache, skipping ones
                // delivered above, and serves subscribers added during the first pass. Example:
                // subscribers {a} and list {a, b} load a in the first pass and b in the second.
                foreach (string asset in assetsInBundle)
                {
                    if (bundle.Contains(asset) && !assetsToRemoveFromCache.Contains(asset))
                    {
                        AssetBundleRequest bundleRequest = bundle.LoadAsync(asset, typeof(Texture2D));
                        yield return bundleRequest;

                        if (null != bundleRequest.asset)
                        {
                            RaiseTextureLoadedForCacheEvent(asset, bundleRequest.asset as Texture2D);

                            // Subscribers whose paths are not in the bundle stay in the map until
                            // DestroyAndNotify.
                            if (m_textureLoadedSubscribers.ContainsKey(asset))
                            {
                                m_textureLoadedSubscribers[asset](asset, bundleRequest.asset as Texture2D);
                                m_textureLoadedSubscribers.Remove(asset);
                            }
                        }
                        else
                        {
                            LOG.Debug("Unable to load resource from bundle " + asset + "@" + bundleURL);
                        }
                    }
                }
            }
            else
            {
                LOG.Debug("Unable to load bundle at " + bundleURL);
            }

            // Runs whether the bundle loaded or not, so a cache load ends with the wrapper
            // destroyed either way.
            DestroyAndNotify();
        }
        private IEnumerator LoadBundleFromWWW(string bundleURL)
        {
            // Keyed by URL plus the app's bundle version, so a new BundleVersion forces a fresh
            // download. m_loader stays visible to Update while the download runs.
            m_loader = WWW.LoadFromCacheOrDownload(bundleURL, AppVersion.SharedInstance.BundleVersion);

            yield return m_loader;


            // On error, bundle keeps its previous value, which is null for a fresh wrapper.
            if (null != m_loader.error)
            {
                LOG.Warn("Unable to load bundle with url: " + bundleURL + ". Error: " + m_loader.error);
            }
            else
            {
                LOG.Debug("Loaded bundle with url" + bundleURL);
                this.bundle = m_loader.assetBundle;
            }
            m_loader = null;
        }
        private IEnumerator LoadTextureFromImage(string url, Texture2D texture, ResourceManager.TextureLoadedEventHandler handler, Action failedCallback)
        {
            WWW www = new WWW(url);
            yield return www;
            www.LoadImageIntoTexture(texture);
            // Failures go only to failedCallback; the handler is not called. Besides a request
            // error, the image is rejected when the texture is still the 8×8 placeholder or when
            // its first five bytes match the signature tested below.
            if (null != www.error)
            {
                LOG.Debug("Unable to load image from web with error " + www.error + ", from url: " + url);
                if (null != failedCallback) failedCallback();
            }
            else if ((8 == texture.width && 8 == texture.height) ||
                (71 == www.bytes[0] && 73 == www.bytes[1] && 70 == www.bytes[2] && 56 == www.bytes[3] && 57 == www.bytes[4]))  // Is gif.
            {
                LOG.Debug("Unable to decode loaded image from web with error " + www.error);
                if (null != failedCallback) failedCallback();
            }
            else
            {
                // Web images are delivered with a null asset name.
                handler(null, texture);
            }
            // The wrapper is destroyed whatever the outcome of a URL load.
            DestroyAndNotify();
        }
        private void LoadTextureFromMainBundle(Catalog.XMLModel.Asset path, ResourceManager.TextureLoadedEventHandler handler)
        {
            // A miss is only logged: the handler is not called, so the caller gets no notice from
            // here.
            Texture2D texture = UnityEngine.Resources.Load(path.Path) as Texture2D;

            if (null != texture)
            {
                handler(path.Path, texture);
            }
            else
            {
                LOG.Debug("Unable to load image from main bundle " + path.Path);
            }

            DestroyAndNotify();
        }
        /// <summary>
        /// Same two-pass scheme as LoadTextureFromBundle, but assets load as UnityEngine.Object and
        /// go to the object subscriber map and cache event.
        /// </summary>
        private IEnumerator LoadObjectFromBundle(string bundleURL, IEnumerable<string> assetsInBundle)
        {
            LOG.Debug("Caching bundle with url " + bundleURL);

            if (bundleURL.StartsWith("http://") || bundleURL.StartsWith("https://"))
            {
                yield return this.StartCoroutine(this.LoadBundleFromWWW(bundleURL));
            }
            else
            {
                WWW loader = new WWW(bundleURL);
                bundle = loader.assetBundle;
            }

            if (null != bundle)
            {
                Dictionary<string, ResourceManager.ObjectLoadedEventHandler> subscribers =
                    new Dictionary<string, ResourceManager.ObjectLoadedEventHandler>(m_objectLoadedSubscribers);
                List<string> assetsToRemoveFromCache = new List<string>();

                foreach (string asset in subscribers.Keys)
                {
                    if (bundle.Contains(asset))
                    {
                        AssetBundleRequest bundleRequest = bundle.LoadAsync(asset, typeof(UnityEngine.Object));
                        yield return bundleRequest;

                        if (null != bundleRequest.asset)
                        {
                            RaiseObjectLoadedForCacheEvent(asset, bundleRequest.asset);
                            m_objectLoadedSubscribers[asset](asset, bundleRequest.asset);
                            assetsToRemoveFromCache.Add(asset);
                        }
                        else
                        {
                            LOG.Debug("Unable to load resource from bundle " + asset + "@" + bundleURL);
                        }
                    }
                }

                foreach (string asset in assetsToRemoveFromCache) m_objectLoadedSubscribers.Remove(asset);

                foreach (string asset in assetsInBundle)
                {
                    if (bundle.Contains(asset))
                    {
                        AssetBundleRequest bundleRequest = bundle.LoadAsync(asset, typeof(UnityEngine.Object));
                        yield return bundleRequest;

                        if (null != bundleRequest.asset)
                        {
                            RaiseObjectLoadedForCacheEvent(asset, bundleRequest.asset);

                            if (m_objectLoadedSubscribers.ContainsKey(asset))
                            {
                                m_objectLoadedSubscribers[asset](asset, bundleRequest.asset);
                                m_objectLoadedSubscribers.Remove(asset);
                            }
                        }
                        else
                        {
                            LOG.Debug("Unable to load resource from bundle " + asset + "@" + bundleURL);
                        }
                    }
                }
            }
            else
            {
                LOG.Debug("Unable to load bundle at " + bundleURL);
            }

            DestroyAndNotify();
        }
        private void LoadObjectFromMainBundle(Catalog.XMLModel.Asset path, ResourceManager.ObjectLoadedEventHandler handler)
        {
            UnityEngine.Object o = UnityEngine.Resources.Load(path.Path);
            // The handler runs even when nothing was found, receiving null.
            handler(path.Path, o);

            DestroyAndNotify();
        }
        #endregion

        #region DestroyEventHandler
        /// <summary>
        /// Order matters: the destroy event fires first. Each subscriber still waiting is then
        /// re-requested from ResourceManager if its asset has reached the cache, for instance
        /// through the cache events raised above, and only then is the component destroyed. Paths
        /// not in the cache are dropped without notifying their handlers.
        /// </summary>
        private void DestroyAndNotify()
        {
            if (null != this.LoadedBundle)
            {
                LOG.Debug("Destroying bundle for " + this.LoadedBundle);
            }

            if (null != RaiseDestroyEvent)
            {
                RaiseDestroyEvent(this);
            }

            foreach (var item in this.m_textureLoadedSubscribers)
            {
                LOG.Debug("  Notifying listeners about texture loaded " + item.Key);
                Catalog.XMLModel.Asset asset = new Catalog.XMLModel.Asset() { Path = item.Key };
                if (ResourceManager.Instance.IsTextureInCache(asset))
                {
                    // ResourceManager delivers the cached texture to the whole combined handler
                    // for that path.
                    ResourceManager.Instance.LoadTextureAsyncFromAsset(asset, this.m_textureLoadedSubscribers[item.Key]);
                }
            }
            foreach (var item in this.m_objectLoadedSubscribers)
            {
                LOG.Debug("  Notifying listeners about object loaded " + item.Key);
                Catalog.XMLModel.Asset asset = new Catalog.XMLModel.Asset() { Path = item.Key };
                if (ResourceManager.Instance.IsObjectInCache(asset))
                {
                    ResourceManager.Instance.LoadObjectAsyncFromAsset(asset, this.m_objectLoadedSubscribers[item.Key]);
                }
            }

            // Finally trigger destruction on this object.
            UnityEngine.Object.Destroy(this);
        }
        #endregion
    }
}
