/*
 * Is a lazily created singleton that serves texture, object and scene loads. Each request creates
 * a new ResourceBundleWrapper component on a holder GameObject that survives scene changes.
 * Texture and object requests first check caches keyed by asset path and, on a hit, call the
 * handler synchronously. Because GetBundlePathForAsset returns an empty string, misses always load
 * from the main bundle. Scene wrappers are kept by scene name so that UnloadLevel can release
 * them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using ZennoNix.Catalog.XMLModel;
using ZennoNix.Resources.Internal;
using IxleNor;

namespace ZennoNix.Resources
{
    public class ResourceManager
    {
        public delegate void ObjectLoadedEventHandler(string asset, UnityEngine.Object obj);
        public delegate void TextureLoadedEventHandler(string asset, Texture2D texture);
        public delegate void SceneLoadingProgressEventHandler(float progress);
        public delegate void DestroyEventHandler(ResourceBundleWrapper bundle);
		
		/// <summary>
		/// Log output from this class appears under the ResourceBundleWrapper logger name.
		/// </summary>
		static log4net.ILog LOG = log4net.LogManager.GetLogger(typeof(ResourceBundleWrapper));
		
        private readonly Dictionary<string, ResourceBundleWrapper>  m_resourceLoaderByBundleName = new Dictionary<string, ResourceBundleWrapper>();
        private readonly Dictionary<string, ResourceBundleWrapper>  m_sceneLoaderBySceneName = new Dictionary<string, ResourceBundleWrapper>();
        
        private readonly Dictionary<string, Texture2D>              m_textureByAssetPath = new Dictionary<string, Texture2D>();
        private readonly Dictionary<string, UnityEngine.Object>     m_gameObjectByAssetPath = new Dictionary<string, UnityEngine.Object>();
        
        private static ResourceManager s_instance = null;
        private static GameObject      s_resourceBundleWrappersHolder = null;
        
        /// <summary>
        /// The server config supplies the storage URL from which scene bundle paths are built.
        /// </summary>
        IxleNor.ConfigReader     m_serverConfig = new IxleNor.ConfigReader("_Configs/server");

        /// <summary>
        /// The first access also creates the holder object and marks it DontDestroyOnLoad, so
        /// wrappers and their pending loads survive scene changes.
        /// </summary>
        public static ResourceManager Instance {
            get {
                if (s_instance == null) {
                    s_instance = new ResourceManager();
                    s_resourceBundleWrappersHolder = new GameObject("ResourceBundleWrappersHolder");
                    UnityEngine.Object.DontDestroyOnLoad(s_resourceBundleWrappersHolder);
                }
                return s_instance;
            }
        }

        /// <summary>
        /// Returns true for any asset, including null.
        /// </summary>
        public bool CanLoadResource(Asset asset) {
            return true;
        }

        public void LoadTextureAsyncFromAsset(Asset asset, TextureLoadedEventHandler handler)
        {
            if (!CheckGetTextureFromCache(asset, handler))
            {
                string assetBundlePath = GetBundlePathForAsset(asset);
                // An empty path selects the main-bundle load, which is the only path
                // GetBundlePathForAsset produces.
                if (assetBundlePath.Equals(string.Empty))
                {
                    var wrapper = CreateBundleWrapper();
                    wrapper.LoadTextureAsyncFromMainBundle(asset, handler);
                }
                else
                {
                }
            }
        }

        public bool IsTextureInCache(Asset asset) {
            return m_textureByAssetPath.ContainsKey(asset.Path);
        }

        /// <summary>
        /// URL loads bypass the texture cache, so repeated requests for one URL each create a new
        /// wrapper and download again.
        /// </summary>
        public void LoadTextureAsyncFromURL(string url, TextureLoadedEventHandler handler, Action failedCallback) {
            var wrapper = CreateBundleWrapper();
            wrapper.LoadTextureAsyncFromURL(url, handler, failedCallback);
        }

        public void LoadObjectAsyncFromAsset(Asset asset, ObjectLoadedEventHandler handler) {
            if (!CheckGetObjectFromCache(asset, handler))
            {
                string assetBundlePath = GetBundlePathForAsset(asset);
                if (assetBundlePath.Equals(string.Empty))
                {
                    var wrapper = CreateBundleWrapper();
                    wrapper.LoadObjectAsyncFromMainBundle(asset, handler);
                }
                else
                {
                }
            }
        }

        public bool IsObjectInCache(Asset asset) {
            return m_gameObjectByAssetPath.ContainsKey(asset.Path);
        }
        
        public void LoadLevelAsyncFromResources(string sceneName, SceneLoadingProgressEventHandler handler) {
            var wrapper = CreateBundleWrapper();
            // Dictionary.Add throws if the scene name is already tracked, so a scene must be
            // unloaded before it is loaded again. The wrapper component is created before the
            // throw.
            m_sceneLoaderBySceneName.Add(sceneName, wrapper);
            wrapper.LoadLevelAsyncFromResources(sceneName, handler);
        }
        
        public void LoadLevelAsyncFromBundle(string sceneName, SceneLoadingProgressEventHandler handler) {
            var wrapper = CreateBundleWrapper();
            m_sceneLoaderBySceneName.Add(sceneName, wrapper);
            wrapper.LoadLevelAsyncFromBundle(sceneName, GetBundlePathForScene(sceneName), handler);
        }
        
        /// <summary>
        /// An unknown scene name is only logged, so calling this twice for one scene is harmless.
        /// </summary>
        public void UnloadLevel(string sceneName) {
            ResourceBundleWrapper wrapper;
            m_sceneLoaderBySceneName.TryGetValue(sceneName, out wrapper);
            if (wrapper != null) {
                wrapper.UnloadLoadedSceneBundle();
                m_sceneLoaderBySceneName.Remove(sceneName);
            }
            else {
				LOG.Debug("Scene not found");
            }
        }
        
        public void UnloadAllLevels() {
            // The keys are copied first because UnloadLevel removes entries, and removing while
            // enumerating the dictionary would throw.
            var sceneNames = new string[m_sceneLoaderBySceneName.Count];
            m_sceneLoaderBySceneName.Keys.CopyTo (sceneNames, 0);
            foreach (string sceneName in sceneNames) {
                UnloadLevel(sceneName);
            }
        }
        
        private string GetBundlePathForAsset(Asset asset) {
            return string.Empty;
        }
        
        private string GetBundlePathForScene(string sceneName) {
            // For example, scene "Lake" becomes the configured URL followed by
            // "sceneLake.unity3d".
            return m_serverConfig.GetValue("android_bundle_storage_url") + "scene" + sceneName + ".unity3d";
        }

        private void ForgetBundleWrapper(ResourceBundleWrapper bundle) {
            // The bundle's LoadedBundle value is the key. Removing a name that is not present is a
            // no-op.
            ForgetBundleWrapperForBundleName(bundle.LoadedBundle);
        }

        private ResourceBundleWrapper CreateBundleWrapper() {
            return s_resourceBundleWrappersHolder.AddComponent<ResourceBundleWrapper>();
        }

        private ResourceBundleWrapper GetBundleWrapperForBundleName(string bundlePathForAsset) {
            LOG.Debug("Retriving bundle with name " + bundlePathForAsset);
            if (m_resourceLoaderByBundleName.ContainsKey(bundlePathForAsset))
                return m_resourceLoaderByBundleName[bundlePathForAsset];
            return null;
        }

        private void RememberBundleWrapperForBundleName(ResourceBundleWrapper bundle, string bundlePathForAsset) {
			LOG.Debug("Remembering bundle with name " + bundlePathForAsset);
            // Add throws on a duplicate name, so a bundle name must be forgotten before it is
            // remembered again.
            m_resourceLoaderByBundleName.Add(bundlePathForAsset, bundle);
        }

        private void ForgetBundleWrapperForBundleName(string bundlePathForAsset) {
			LOG.Debug("Forgetting bundle with name " + bundlePathForAsset);
            m_resourceLoaderByBundleName.Remove(bundlePathForAsset);
        }

        /// <summary>
        /// On a hit the handler runs before this returns true, and the caller then skips loading.
        /// </summary>
        private bool CheckGetTextureFromCache(Asset asset, TextureLoadedEventHandler handler) {
            if (m_textureByAssetPath.ContainsKey(asset.Path)) {                
                handler(asset.Path, m_textureByAssetPath[asset.Path]);
                return true;
            }
            return false;
        }

        public bool CheckGetObjectFromCache(Asset asset, ObjectLoadedEventHandler handler)
        {
            if (m_gameObjectByAssetPath.ContainsKey(asset.Path)) {                
                handler(asset.Path, m_gameObjectByAssetPath[asset.Path]);
                return true;
            }
            return false;
        }

        /// <summary>
        /// The first texture stored for a path wins. A later duplicate is logged and discarded
        /// rather than replacing the cached one.
        /// </summary>
        private void StoreLoadedTextureInCache(string asset, Texture2D texture) {
			LOG.Debug("  Storing asset in cache " + asset);
            if (m_textureByAssetPath.ContainsKey(asset)) {
				LOG.Warn("  Asset already in cache! " + asset);                
				return;
            }
            m_textureByAssetPath.Add(asset, texture);
        }

        /// <summary>
        /// The same rule applies to objects: the first stored object for a path is kept and later
        /// duplicates are discarded.
        /// </summary>
        private void StoreLoadedObjectInCache(string asset, UnityEngine.Object obj) {
			LOG.Debug("  Storing asset in cache " + asset);
            if (m_gameObjectByAssetPath.ContainsKey(asset)) {
				LOG.Warn("  Asset already in cache! " + asset);
                return;
            }
            m_gameObjectByAssetPath.Add(asset, obj);
        }

    }
}
