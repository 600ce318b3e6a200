/*
 * Shows one fishing location in a panel: SetLocation fills in its name and preview image, adds a
 * feature widget for each location feature and a tournament cup for each tournament, and records
 * which tournament each cup stands for. Clicking a cup does one of two things: it shows a popup
 * built from the cup's check result, or it opens a tournament description inside this panel. At
 * most one description is kept, through m_tournamentDescription. The go fishing button starts the
 * location's mini-game scene, and the cross button closes any open description before raising
 * Dismissed. The director given to SetManagementGUIDirector is handed to each description that
 * opens.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using IxleNor;
using iGUI;
using ZennoNix;
using ZennoNix.ShopAndInventory;
using ZennoNix.Common;
using ZennoNix.Catalog;
using ZennoNix.UserProfile;

public class iGUISmartPrefab_PanelLocationObject : SmartObjectBase
{
	[HideInInspector]
	public iGUIPanel panelLocationObjectContainer;
	[HideInInspector]
	public iGUIButton buttonCross;
	[HideInInspector]
	public iGUIContainer gizmoFeatures;
	[HideInInspector]
	public iGUIContainer gizmoGoFishingButton;
	[HideInInspector]
	public iGUIContainer gizmoCups;
	[HideInInspector]
	public iGUIPanel objLocationPictureObjectPanel;
	[HideInInspector]
	public iGUILabel labelLocationInfo;
	[HideInInspector]
	public iGUIContainer imageLocationContainer;
	
	public event SmartObjectEventHandler Dismissed;
	
	/// <summary>
	/// Set by SetLocation and read by the cup handler and LaunchMiniGame, so those depend on
	/// SetLocation having run.
	/// </summary>
	private FishingLocation m_location;
	
	/// <summary>
	/// The tournament description currently shown, or null when none is open; CheckHideTournament
	/// removes it and resets this to null.
	/// </summary>
	private SmartPrefab<iGUISmartPrefab_PanelTournamentDescrObject> m_tournamentDescription;
    /// <summary>
    /// Maps each cup's script, which is the sender its Clicked event passes, back to the tournament
    /// that cup was built for.
    /// </summary>
    private Dictionary<SmartObjectBase, Tournament> m_tournamentsForCups = new Dictionary<SmartObjectBase, Tournament>();
    private ManagementGUIDirector m_guiDirector;

    public void SetManagementGUIDirector(ManagementGUIDirector GUIDirector)
    {
        m_guiDirector = GUIDirector;
    }
	
	protected override void Init()
	{
		buttonCross.clickCallback += crossButton_Click;
		
		SmartPrefab<iGUISmartPrefab_ButtonSmallGreenObject> buttonGoFishing = SmartPrefab<iGUISmartPrefab_ButtonSmallGreenObject>.Create(gizmoGoFishingButton);
		buttonGoFishing.Script.Clicked += delegate(SmartObjectBase a) {
			LaunchMiniGame();
		};
        buttonGoFishing.GuiElement.setX(0.5f);
        buttonGoFishing.GuiElement.setY(0.5f);
	}
	
	public void SetLocation(FishingLocation location)
	{
		m_location = location;
		panelLocationObjectContainer.label.text = m_location.XmlModel.Name;
		iGUIImageProxy.CreateImageProxyFromAsset(location.XmlModel.Preview, imageLocationContainer, iGUIImageProxy.AnchorPosition.Center, iGUIImageProxy.ScaleMode.NoScale);
		
		FishingLocationFeature[] features = m_location.LocationFeatures;
		foreach(var feature in features)
		{
			SmartPrefab<iGUISmartPrefab_LocationFeatureInfoObject> featureObject = SmartPrefab<iGUISmartPrefab_LocationFeatureInfoObject>.Create(gizmoFeatures);
            featureObject.GuiElement.setX(0.5f);
            featureObject.GuiElement.setY(0.5f);
			featureObject.Script.SetLocationFeature(feature);
		}
		
		// Cups are created in the reverse order of m_location.Tournaments, using LINQ Reverse.
		foreach(var tournament in m_location.Tournaments.Reverse())
		{
			SmartPrefab<iGUISmartPrefab_TournamentCupObject> cupObject = SmartPrefab<iGUISmartPrefab_TournamentCupObject>.Create(gizmoCups);
            cupObject.GuiElement.setX(0.5f);
            cupObject.GuiElement.setY(0.5f);
			cupObject.Script.SetTournament(tournament);

            // Dictionary.Add throws on a repeated key; each cup is created just above, so its
            // script is a new key.
            m_tournamentsForCups.Add(cupObject.Script, tournament);
            cupObject.Script.Clicked += ShowTournamentForCup;
        }
	}
	
	public void CleanupOnClose()
	{
		CheckHideTournament();
	}
	
	/// <summary>
	/// The description is removed before listeners hear Dismissed, and the click sound plays last.
	/// </summary>
	private void crossButton_Click(iGUIElement caller)
	{ 
		CheckHideTournament();
		
		if (Dismissed != null)
			Dismissed(this); 
		
		GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.ButtonClick);
	}

    /// <summary>
    /// The dictionary indexer throws KeyNotFoundException for a sender that SetLocation did not
    /// register.
    /// </summary>
    private void ShowTournamentForCup(SmartObjectBase sender)
    {
        Tournament t = m_tournamentsForCups[sender];
        var cup = (iGUISmartPrefab_TournamentCupObject)sender;

        // The previous description is closed first, whichever branch follows, so no more than one
        // is ever open.
        CheckHideTournament();

        // A false check result gets an action sheet filled from that result and placed at the
        // cup's on-screen rectangle, instead of a description.
        if (cup.Result.Result == false)
        {
            var popup = PopupBase.Create<iGUISmartPrefab_ActionSheet>();
            ShopAndInventoryHelper.FillActionSheetForCheckResult(cup.Result, popup.Script);
            popup.Script.AutoSize();
            popup.Script.SetPosition(cup.tournamentCupSmallObjectContainer.getAbsoluteRect());
        } 
        else
        {
            // The description is created in this panel's own container, and CheckHideTournament
            // later removes it from that same parent.
            m_tournamentDescription = SmartPrefab<iGUISmartPrefab_PanelTournamentDescrObject>.Create(panelLocationObjectContainer.container);
            m_tournamentDescription.Script.SetTournament(t, m_location);
            m_tournamentDescription.Script.SetManagementGUIDirector(m_guiDirector);
        }
	}

	/// <summary>
	/// Does nothing when no description is open. Otherwise it detaches the description from its
	/// container and clears the reference, so a second call is a no-op.
	/// </summary>
	private void CheckHideTournament()
	{
		if(m_tournamentDescription != null)
		{
			m_tournamentDescription.GuiElement.container.removeElement(m_tournamentDescription.GuiElement);
			m_tournamentDescription = null;
		}
	}
	
	/// <summary>
	/// The params carry only the location and its scene name, with no tournament attached.
	/// </summary>
	private void LaunchMiniGame()
	{
		var miniGameParams = new Minigame.MiniGameParams
		{
			Location = m_location,
			SceneName = m_location.XmlModel.Scene,
		};

        SceneLoader.LaunchMiniGame(miniGameParams);
    }
}
