/*
 * Builds the management screen's panel layout. Init takes each panel instance out of its holder,
 * initializes it, stores a typed reference, then fills the resources and special-resources panels
 * from the user profile. Profile data reaches the panels by two paths: a subscription to the
 * profile-updated game event refreshes both panels, and Update refreshes the resources panel every
 * frame. Both refresh methods do nothing until the profile manager reports that it is initialized.
 * SetBuildingMode and SetGeneralMode flip one flag, which makes every holder except the tools one
 * passive and switches the tools panel's manipulate mode.
 */
using UnityEngine;

using iGUI;

using ZennoNix;
using ZennoNix.Catalog;
using ZennoNix.UserProfile;

public class iGUISmartPrefab_ManagementScreen : SmartObjectBase
{
	[HideInInspector]
	public iGUIContainer managementScreen;

	[HideInInspector]
	public iGUIContainer containerSiteView;

	[HideInInspector]
	public iGUISmartObjectHolder toolsPanelHolder;

	[HideInInspector]
	public iGUISmartObjectHolder resourcesPanelHolder;

	[HideInInspector]
	public iGUISmartObjectHolder friendsPanelHolder;

	[HideInInspector]
	public iGUISmartObjectHolder salePanelHolder;

	[HideInInspector]
	public iGUISmartObjectHolder specResourcesPanelHolder;

	[HideInInspector]
	public iGUISmartObjectHolder questsPanelHolder;

	[HideInInspector]
	public iGUISmartObjectHolder clientsPanelHolder;

	/// <summary>
	/// Kept private, unlike the other panel references; Init disables its GUI element right after
	/// creating it.
	/// </summary>
	private SmartPrefab<iGUISmartPrefab_SalePanel> m_salePanel;

	private UserProfileManager m_profileManager;

	/// <summary>
	/// Read only by UpdateMode, which pushes it to the holders and the tools panel.
	/// </summary>
	private bool m_buildingModeEnabled;

	public iGUIContainer MainContainer
	{
		get
		{
			return managementScreen;
		}
	}

	public SmartPrefab<iGUISmartPrefab_QuestsPanel> QuestsPanel { get; private set; }

	public SmartPrefab<iGUISmartPrefab_ClientsPanel> ClientsPanel { get; private set; }

	public SmartPrefab<iGUISmartPrefab_FriendsPanel> FriendsPanel { get; private set; }

	public SmartPrefab<iGUISmartPrefab_SpecResourcesPanel> SpecResourcesPanel { get; private set; }

	public SmartPrefab<iGUISmartPrefab_ToolsPanel> ToolsPanel { get; private set; }

	public SmartPrefab<iGUISmartPrefab_ResourcesPanel> ResourcesPanel { get; private set; }

	public iGUIContainer SiteViewContainer { get; private set; }

	protected override void Init()
	{
		// Must be assigned first, because both update methods called later in Init dereference it.
		m_profileManager = GameObjectGameSingleton<UserProfileManager>.GetInstance();
		ToolsPanel = SmartPrefab<iGUISmartPrefab_ToolsPanel>.CreateReferenceFromElement(toolsPanelHolder.GetInstance());
		ToolsPanel.Script.InitSmartObject();
		ToolsPanel.Script.SwitchToManagementMode();
		ResourcesPanel = SmartPrefab<iGUISmartPrefab_ResourcesPanel>.CreateReferenceFromElement(resourcesPanelHolder.GetInstance());
		ResourcesPanel.Script.InitSmartObject();
		m_salePanel = SmartPrefab<iGUISmartPrefab_SalePanel>.CreateReferenceFromElement(salePanelHolder.GetInstance());
		m_salePanel.Script.InitSmartObject();
		m_salePanel.GuiElement.enabled = false;
		QuestsPanel = SmartPrefab<iGUISmartPrefab_QuestsPanel>.CreateReferenceFromElement(questsPanelHolder.GetInstance());
		QuestsPanel.Script.InitSmartObject();
		ClientsPanel = SmartPrefab<iGUISmartPrefab_ClientsPanel>.CreateReferenceFromElement(clientsPanelHolder.GetInstance());
		ClientsPanel.Script.InitSmartObject();
		FriendsPanel = SmartPrefab<iGUISmartPrefab_FriendsPanel>.CreateReferenceFromElement(friendsPanelHolder.GetInstance());
		FriendsPanel.Script.InitSmartObject();
		SpecResourcesPanel = SmartPrefab<iGUISmartPrefab_SpecResourcesPanel>.CreateReferenceFromElement(specResourcesPanelHolder.GetInstance());
		SpecResourcesPanel.Script.InitSmartObject();
		SiteViewContainer = containerSiteView;
		// Needs m_profileManager and both panel references already assigned. If the profile is not
		// initialized yet, these calls return without touching the panels.
		UpdateResourcesPanel();
		UpdateSpecResourcesPanel();
		// Subscribed only after the panels exist, since the handler writes to them. OnDestroy
		// removes this handler from the shared event manager.
		GameEventsManager.SharedInstance.UserProfileWasUpdated += UserProfileWasUpdated;
		// Must run after ToolsPanel is assigned, because UpdateMode calls into its script. The
		// screen starts with every holder active.
		SetGeneralMode();
		// Called last, so the director receives a screen whose panels and mode are already set up.
		GameObjectSceneSingleton<ManagementLogicDirector>.GetInstance().OnManagementScreenCreated(this);
	}

	private void Update()
	{
		// Refreshing every frame keeps the energy and stamina countdown seconds current between
		// profile events. The special-resources panel refreshes only on events.
		UpdateResourcesPanel();
	}

	private void OnDestroy()
	{
		GameEventsManager.SharedInstance.UserProfileWasUpdated -= UserProfileWasUpdated;
	}

	private void UserProfileWasUpdated(UPProfile profile)
	{
		UpdateResourcesPanel();
		UpdateSpecResourcesPanel();
	}

	private void UpdateResourcesPanel()
	{
		// Until the profile is loaded, the panel keeps whatever it showed before.
		if (!m_profileManager.IsInitialized())
		{
			return;
		}
		UPProfile profile = m_profileManager.GetProfile().Profile;
		ResourcesPanel.Script.SetCoins(profile.Coins);
		ResourcesPanel.Script.SetMoney(profile.Money);
		ResourcesPanel.Script.SetEnergy((int)profile.Energy.Current);
		// Maximums, countdowns and experience-to-next-level come from the profile manager's
		// Resource helper, not from the profile record.
		ResourcesPanel.Script.SetMaxEnergy(m_profileManager.Resource.GetMaxEnergy());
		ResourcesPanel.Script.SetSecondsTillEnergyIncrease(m_profileManager.Resource.GetSecondsTillEnergyIncrease());
		ResourcesPanel.Script.SetStamina((int)profile.Stamina.Current);
		ResourcesPanel.Script.SetMaxStamina(m_profileManager.Resource.GetMaxStamina());
		ResourcesPanel.Script.SetSecondsTillStaminaIncrease(m_profileManager.Resource.GetSecondsTillStaminaIncrease());
		ResourcesPanel.Script.SetLevel(profile.Level);
		ResourcesPanel.Script.SetExperience(profile.Experience);
		ResourcesPanel.Script.SetExpToNextLevel(m_profileManager.Resource.GetExperienceToNextLevel());
		ResourcesPanel.Script.HideVisitorsPanel();
	}

	private void UpdateSpecResourcesPanel()
	{
		if (!m_profileManager.IsInitialized())
		{
			return;
		}
		UPProfile profile = m_profileManager.GetProfile().Profile;
		SpecResourcesPanel.Script.SetReputation(profile.Reputation);
		SpecResourcesPanel.Script.SetAttraction(profile.Attraction);
		// The minimum attraction value is fetched once and used both as the lower bound and as the
		// argument for the level picture.
		int attractionLevelMinValue = GameObjectGameSingleton<UserProfileManager>.GetInstance().Clients.GetAttractionLevelMinValue();
		SpecResourcesPanel.Script.SetAttractionLevel(GameObjectGameSingleton<UserProfileManager>.GetInstance().Clients.GetAttractionLevel(), attractionLevelMinValue, GameObjectGameSingleton<UserProfileManager>.GetInstance().Clients.GetAttractionLevelMaxValue(), GameObjectGameSingleton<UserProfileManager>.GetInstance().Clients.GetAttractionLevelPicture(attractionLevelMinValue));
	}

	public void SetBuildingMode()
	{
		m_buildingModeEnabled = true;
		UpdateMode();
	}

	public void SetGeneralMode()
	{
		m_buildingModeEnabled = false;
		UpdateMode();
	}

	private void UpdateMode()
	{
		// In building mode every holder except the tools one becomes passive, and the tools panel
		// enters manipulate mode instead. For example, SetBuildingMode sets the flag to true, so
		// all six holders get passive = true and the tools panel gets
		// SetManipulateModeEnabled(true).
		resourcesPanelHolder.passive = m_buildingModeEnabled;
		friendsPanelHolder.passive = m_buildingModeEnabled;
		salePanelHolder.passive = m_buildingModeEnabled;
		specResourcesPanelHolder.passive = m_buildingModeEnabled;
		questsPanelHolder.passive = m_buildingModeEnabled;
		clientsPanelHolder.passive = m_buildingModeEnabled;
		ToolsPanel.Script.SetManipulateModeEnabled(m_buildingModeEnabled);
	}
}
