/*
 * Gathers every MOLake in the scene into a map keyed by lake id and opens the lake management
 * screen when a lake is clicked. It also answers "fish collection completed" and "lake bought"
 * game events with popups that offer a share. Init must run first, because the handlers use the
 * ManagementLogicDirector it stores; OnDestroy removes the event handlers that Init adds.
 */
using System.Collections.Generic;
using ZennoNix;
using ZennoNix.Catalog;
using iGUI;
using UnityEngine;
using log4net;
using IxleNor.Common;
using ZennoNix.FBDialogs;

public class LakesController : MonoBehaviour
{
    private static ILog LOG = LogManager.GetLogger(typeof(LakesController));
    
	ManagementLogicDirector m_logicDirector;

	Dictionary<string, MOLake> m_lakes;

	bool m_initialized = false;
	
	public void Init(ManagementLogicDirector logicDirector)
	{
		if (!m_initialized) {
			m_logicDirector = logicDirector;
			InitLakes();
		}
		
		GameEventsManager.SharedInstance.FishSpeciesCollectionWasCompleted += HandleFishCollectionWasCompleted;
		GameEventsManager.SharedInstance.LakeWasBought += HandleLakeWasBought;
	}
	
	void OnDestroy()
	{
		GameEventsManager.SharedInstance.FishSpeciesCollectionWasCompleted -= HandleFishCollectionWasCompleted;
		GameEventsManager.SharedInstance.LakeWasBought -= HandleLakeWasBought;
	}
	
	void HandleFishCollectionWasCompleted (ZennoNix.Catalog.FishSpeciesCollection obj)
	{
        // Guests get only the Facebook-required dialog. Otherwise the popup's root element is made
        // passive while the share runs, and each of the three outcomes clears that flag: success
        // also hides the popup, the second callback only re-enables it, and an error is logged and
        // followed by a sharing-failed alert.
        m_logicDirector.GUIDirector.ShowFishCollectionCompletePopup(obj, (popup) =>
        {
            if (GameObjectGameSingleton<UserSessionManager>.GetInstance().IsUserAGuest())
            {
                m_logicDirector.GUIDirector.Messages.ShowFacebookRequiredDialog();
            }
            else
            {
                popup.Dialog.GetRootElement().passive = true;
                ShareingHelper.ShareFishCollection(obj, () =>
                {
                    popup.Dialog.GetRootElement().passive = false;
                    popup.Hide();
                }, () =>
                {
                    popup.Dialog.GetRootElement().passive = false;
                }, (error) =>
                {
                    LOG.Error("ShareFishCollection error: " + error);
                    popup.Dialog.GetRootElement().passive = false;
                    m_logicDirector.GUIDirector.Messages.ShowFBSharingFailedAlert();
                });
            }
        });
	}
	
	void HandleLakeWasBought (ZennoNix.Catalog.Lake obj)
	{
        // Same share flow as the fish collection handler, applied to a newly bought lake.
        m_logicDirector.GUIDirector.ShowLakeWasBoughtPopup(obj, (popup) =>
        {
            if (GameObjectGameSingleton<UserSessionManager>.GetInstance().IsUserAGuest())
            {
                m_logicDirector.GUIDirector.Messages.ShowFacebookRequiredDialog();
            }
            else
            {
                popup.Dialog.GetRootElement().passive = true;
                ShareingHelper.ShareNewLake(obj, () =>
                {
                    popup.Dialog.GetRootElement().passive = false;
                    popup.Hide();
                }, () =>
                {
                    popup.Dialog.GetRootElement().passive = false;
                }, (error) =>
                {
                    LOG.Error("ShareNewLake error: " + error);
                    popup.Dialog.GetRootElement().passive = false;
                    m_logicDirector.GUIDirector.Messages.ShowFBSharingFailedAlert();
                });
            }
        });
	}
	
	public void InitLakes()
	{
		// Builds a new map on each call and subscribes HandleLakeClicked to every lake found.
		MOLake[] lakes = UnityHelper.FindObjects<MOLake>();

		m_lakes = new Dictionary<string, MOLake>();
		foreach (MOLake lake in lakes) {
			IxleNor.Debug.Assert(lake.LakeInfo != null, "Lake reference is invalid", "id:{0} gameobject.name:{1}", lake.lakeReference.id, lake.name);
			// LakeInfo must be non-null and ids unique; the map is keyed by LakeInfo.XmlModel.id,
			// and a duplicate that gets past the assert overwrites the earlier entry.
			IxleNor.Debug.Assert(!m_lakes.ContainsKey(lake.LakeInfo.XmlModel.id), "Duplicate lake object", "id:{0} gameobject.name:{1}", lake.lakeReference.id, lake.name);
			m_lakes[lake.LakeInfo.XmlModel.id] = lake;

			lake.Clicked += HandleLakeClicked;
		}
	}
	
	public void HandleLakeClicked(MOLake obj)
	{
		// A click opens the management screen only when the site view accepts collider button
		// clicks and building editing is off; otherwise it is ignored and no sound plays.
		if (m_logicDirector.SiteView.HandlesClicksOnColliderButtons &&
		   !m_logicDirector.Buildings.IsEditingBuildings)
		{
			GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.ButtonClick);
			
			m_logicDirector.GUIDirector.ShowLakeManagementScreen(obj);
		}
	}
}
