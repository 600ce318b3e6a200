/*
 * Returns a placeholder GameObject at once and asks ResourceManager to load the real asset
 * asynchronously. When the asset arrives, it is instantiated as a child of the placeholder, stored
 * in LoadedObject and reported to the optional handler. A result that arrives after the
 * placeholder was destroyed is dropped.
 */
using System;
using ZennoNix.Catalog.XMLModel;
using UnityEngine;

namespace ZennoNix.Resources
{
    /// <summary>
    /// Lazy-loadable game object proxy.
    ///保证无论加载的如何快，调用者是可以拿到obj 的
    /// </summary>
    public class GameObjectProxy : MonoBehaviour
    {
        private bool                        m_destroyed;
        private Action<GameObjectProxy>     m_loadedHandler;

        public GameObject LoadedObject { get; private set; }

        public static GameObjectProxy CreateGameObjectFromAsset(Asset asset) {
            return CreateGameObjectFromAsset(asset, null);
        }

        public static GameObjectProxy CreateGameObjectFromAsset(Asset asset, Action<GameObjectProxy> loadedHandler) {
            var proxyObject = new GameObject(asset.Path + "Proxy");

            var proxy = proxyObject.AddComponent<GameObjectProxy>();
            // The handler must be set before the load request, because a cache hit in
            // ResourceManager calls back synchronously inside LoadObjectAsyncFromAsset.
            proxy.m_loadedHandler = loadedHandler;

            ResourceManager.Instance.LoadObjectAsyncFromAsset(asset, proxy.ObjectLoadedEventHandler); 
            return proxy;
        }

        private void ObjectLoadedEventHandler(string asset, UnityEngine.Object obj)
        {
            // Set by OnDestroy. Without this check, a late load would instantiate an object under
            // a destroyed transform.
            if (m_destroyed)
                return;
            
            IxleNor.Debug.Assert(obj != null,"Could not load asset", "asset:{0}", asset);
            IxleNor.Debug.Assert(obj is GameObject, "Loaded asset is not GameObject");
            
            // Until this point LoadedObject is null; callers must wait for the handler before
            // using it.
            var gameObject = (GameObject)GameObject.Instantiate(obj);
            var origPos = gameObject.transform.position;
            gameObject.transform.parent = this.gameObject.transform;
            // Assigning parent keeps the world position, so the prefab's original position is
            // reapplied as a local offset from the proxy.
            gameObject.transform.localPosition = origPos;

            LoadedObject = gameObject;

            if (m_loadedHandler != null)
            { m_loadedHandler(this); }
        }

        private void OnDestroy() {
            m_destroyed = true;
        }
    }
}
