/*
 * Exposes the most recently awakened instance through a static getter; it returns null before any
 * Awake runs.
 */
using UnityEngine;

public class iGUISmartPrefab_LakePopupVisitor : MonoBehaviour
{
    //singleton
    private static iGUISmartPrefab_LakePopupVisitor instance;

	void Awake()
	{
		instance = this;
	}

    public static iGUISmartPrefab_LakePopupVisitor getInstance()
    {
        return instance;
    }
}
