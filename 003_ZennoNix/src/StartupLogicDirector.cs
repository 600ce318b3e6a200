/*
 * Startup entry point: loads the catalog, installs the error reporting hooks, then moves to the
 * login level.
 */
using UnityEngine;
using ZennoNix;
using ZennoNix.Catalog;
using IxleNor;

public class StartupLogicDirector : MonoBehaviour {
	// Use this for initialization
	void Start () {
        CatalogManager.Initialize("_Catalog/Catalog");
        ExceptionsHandlerInitializer.InitializeAssertsAndExceptionsHandler();
        SceneLoader.LoadLoginLevel();
	}
}
