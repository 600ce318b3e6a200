/*
 * Sends a game started from any scene other than "startup" back through the startup scene: it
 * destroys every other object in the current scene and loads "startup". A static flag, shared by
 * all instances, records that startup has already run, so later instances leave their scenes
 * alone.
 */
using System;
using log4net;
using UnityEngine;
using IxleNor;
using ZennoNix;

public class DebugStartupFromAnyScene : MonoBehaviour {
    private static ILog LOG = LogManager.GetLogger(typeof(DebugStartupFromAnyScene));
    
    /// <summary>
    /// Static, so it keeps its value across the scene load; once true, every later Awake skips the
    /// cleanup and reload.
    /// </summary>
    private static bool hasStartupFinished = false;

    private void Awake()
    {
        if(Application.loadedLevelName == "startup")
        {
            hasStartupFinished = true;
        }

        if(hasStartupFinished == false)
        {
            DestroyAllObjectsInCurrentSceneToPerformCleanStartup();

            LOG.Debug("Game started not from startup scene. Loading startup scene.\n");
            Application.LoadLevel("startup");

            hasStartupFinished = true;
        }
    }

    private void DestroyAllObjectsInCurrentSceneToPerformCleanStartup()
    {
        //find all game objects in current level except any other instances of this kind
        GameObject[] gameObjects = (GameObject[])UnityEngine.Object.FindSceneObjectsOfType(typeof(GameObject));
        foreach(GameObject go in gameObjects)
        {
            // Only the object holding this component is spared.
            if (go != this.gameObject)
            {
                Destroy(go);
            }
        }
    }
}
