/*
 * Keeps a static reference to the most recently awakened instance, which getInstance returns; the
 * reference is null before any Awake runs.
 */
using UnityEngine;
using iGUI;

public class iGUISmartPrefab_FishingTournamentPanelHided : SmartObjectBase
{
	#region Instance
	private static iGUISmartPrefab_FishingTournamentPanelHided instance;
	
    private void Awake()
    {
        instance = this;
    }

    public static iGUISmartPrefab_FishingTournamentPanelHided getInstance()
    {
        return instance;
    }
    #endregion 
}
