/*
 * Holds one api.Api component, which is added to this singleton's game object when its instance is
 * initialised.
 */
using UnityEngine;

using log4net;

public class ApiWrapper : GameObjectGameSingleton<ApiWrapper>
{
    public api.Api Api { get; private set; }

    protected override void InitSingletonInstance()
    {
        Api = gameObject.AddComponent<api.Api>();
    }
}
