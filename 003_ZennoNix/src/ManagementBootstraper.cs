/*
 * Waits one frame, unloads all levels and loads the management level asynchronously, writing the
 * localized loading percentage into a label; for example, progress 0.456 shows 46.
 */
using System.Collections;
using ZennoNix;
using ZennoNix.Resources;
using UnityEngine;
using IxleNor.Common;

public class ManagementBootstraper : MonoBehaviour
{
	IEnumerator Start()
	{
		yield return null;
        LoadLevel();
	}

    void LoadLevel()
    {
        ResourceManager.Instance.UnloadAllLevels();
        ResourceManager.Instance.LoadLevelAsyncFromResources("management", LoadingProgress);
    }

    void LoadingProgress(float progress)
    {
        iGUICode_managementBootstrap.getInstance().label2.label.text = string.Format(Localization.Translate("IDS_SCENE_LOADING"), Mathf.RoundToInt(progress * 100.0f));
    }
}
