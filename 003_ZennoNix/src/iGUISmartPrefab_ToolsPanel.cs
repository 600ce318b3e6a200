using System;
using UnityEngine;
using iGUI;
using ZennoNix.Catalog.XMLModel;

/// <summary>
/// The tool buttons along the screen's edge, in two modes: management (friends, mail, map and the
/// building move, sell and cancel buttons) and fishing (return to the management scene, and the
/// fish finder's energy and what it sees). Menu, inventory and shop are in both. Each button raises
/// its event.
/// </summary>
public class iGUISmartPrefab_ToolsPanel : SmartObjectBase
{
	[HideInInspector]
	public iGUIContainer toolsPanel;
	[HideInInspector]
	public iGUIButton mainMenuButton;
	[HideInInspector]
	public iGUIButton inventoryButton;
	[HideInInspector]
	public iGUIButton shopButton;
	[HideInInspector]
	public iGUIButton friendsButton;
	[HideInInspector]
	public iGUIButton mailButton;
	[HideInInspector]
	public iGUIButton mapButton;
	[HideInInspector]
	public iGUIButton moveButton;
	[HideInInspector]
	public iGUIButton removeButton;
	[HideInInspector]
	public iGUIButton cancelButton;
	[HideInInspector]
	public iGUIButton returnButton;
	[HideInInspector]
	public iGUIPanel fishFinderPanel;
	[HideInInspector]
	public iGUIProgressBar fishFinderEnergyPB;
	[HideInInspector]
	public iGUILabel fishFinderEnergyLabel;
	[HideInInspector]
	public iGUIImageProxy fishFinderFishImage;
	[HideInInspector]
	public iGUIImage fishFinderLootImage;

	public event Action MainMenuClicked;
	public event Action InventoryClicked;
	public event Action ShopClicked;
	public event Action FriendsClicked;
	public event Action MailClicked;
	public event Action MapClicked;
	public event Action MoveClicked;
	public event Action RemoveClicked;
	public event Action CancelClicked;
	public event Action ReturnClicked;

	private enum FishFinderView
	{
		None,
		Fish,
		Loot
	}

	private bool m_isFishingMode;
	private bool m_isManipulateMode;
	private bool m_isBasePanelShown = true;
	private bool m_isFishFinderTurnedOn;
	private int m_fishFinderMaxEnergy;
	private FishFinderView m_fishFinderView = FishFinderView.None;

	protected override void Init()
	{
		mainMenuButton.clickCallback += delegate { Raise(MainMenuClicked); };
		inventoryButton.clickCallback += delegate { Raise(InventoryClicked); };
		shopButton.clickCallback += delegate { Raise(ShopClicked); };
		friendsButton.clickCallback += delegate { Raise(FriendsClicked); };
		mailButton.clickCallback += delegate { Raise(MailClicked); };
		mapButton.clickCallback += delegate { Raise(MapClicked); };
		moveButton.clickCallback += delegate { Raise(MoveClicked); };
		removeButton.clickCallback += delegate { Raise(RemoveClicked); };
		cancelButton.clickCallback += delegate { Raise(CancelClicked); };
		returnButton.clickCallback += delegate { Raise(ReturnClicked); };
		UpdateView();
	}

	public void SwitchToManagementMode()
	{
		m_isFishingMode = false;
		UpdateView();
	}

	public void SwitchToFishingMode()
	{
		m_isFishingMode = true;
		UpdateView();
	}

	/// <summary>
	/// While buildings are being placed, moved or sold only the cancel button takes clicks.
	/// </summary>
	public void SetManipulateModeEnabled(bool enabled)
	{
		m_isManipulateMode = enabled;
		UpdateView();
	}

	/// <summary>
	/// The base panel holds the buttons of both modes and the return button; it is hidden while
	/// casting, when nothing may be touched.
	/// </summary>
	public void ShowBasePanel()
	{
		m_isBasePanelShown = true;
		UpdateView();
	}

	public void HideBasePanel()
	{
		m_isBasePanelShown = false;
		UpdateView();
	}

	public void SetFishFinderTurnedOn(bool turnedOn)
	{
		if (m_isFishFinderTurnedOn != turnedOn)
		{
			m_isFishFinderTurnedOn = turnedOn;
			UpdateView();
		}
	}

	public void SetFishFinderMaxEnergy(int maxEnergy)
	{
		m_fishFinderMaxEnergy = maxEnergy;
		fishFinderEnergyPB.max = maxEnergy;
	}

	/// <summary>
	/// Shows the energy left as "current/max", so set the maximum first.
	/// </summary>
	public void SetFishFinderCurrentEnergy(int currentEnergy)
	{
		fishFinderEnergyPB.value = currentEnergy;
		fishFinderEnergyLabel.label.text = currentEnergy + "/" + m_fishFinderMaxEnergy;
	}

	public void SetFishFinderVisibleNone()
	{
		m_fishFinderView = FishFinderView.None;
		UpdateView();
	}

	public void SetFishFinderVisibleFish(Asset fishImage)
	{
		fishFinderFishImage.LoadImageFromAsset(fishImage, iGUIImageProxy.AnchorPosition.Center, iGUIImageProxy.ScaleMode.NoScale);
		m_fishFinderView = FishFinderView.Fish;
		UpdateView();
	}

	public void SetFishFinderVisibleLoot()
	{
		m_fishFinderView = FishFinderView.Loot;
		UpdateView();
	}

	/// <summary>
	/// Each element is shown or hidden by itself, so what the mode leaves out takes no clicks.
	/// </summary>
	private void UpdateView()
	{
		bool management = !m_isFishingMode;
		bool fishFinder = m_isFishingMode && m_isFishFinderTurnedOn;

		mainMenuButton.enabled = m_isBasePanelShown;
		inventoryButton.enabled = m_isBasePanelShown;
		shopButton.enabled = m_isBasePanelShown;
		friendsButton.enabled = m_isBasePanelShown && management;
		mailButton.enabled = m_isBasePanelShown && management;
		mapButton.enabled = m_isBasePanelShown && management;
		moveButton.enabled = m_isBasePanelShown && management && !m_isManipulateMode;
		removeButton.enabled = m_isBasePanelShown && management && !m_isManipulateMode;
		cancelButton.enabled = m_isBasePanelShown && management && m_isManipulateMode;
		returnButton.enabled = m_isBasePanelShown && m_isFishingMode;

		bool othersPassive = management && m_isManipulateMode;
		mainMenuButton.passive = othersPassive;
		inventoryButton.passive = othersPassive;
		shopButton.passive = othersPassive;
		friendsButton.passive = othersPassive;
		mailButton.passive = othersPassive;
		mapButton.passive = othersPassive;

		fishFinderPanel.enabled = fishFinder;
		fishFinderEnergyPB.enabled = fishFinder;
		fishFinderEnergyLabel.enabled = fishFinder;
		fishFinderFishImage.enabled = fishFinder && m_fishFinderView == FishFinderView.Fish;
		fishFinderLootImage.enabled = fishFinder && m_fishFinderView == FishFinderView.Loot;
	}

	private void Raise(Action clicked)
	{
		if (clicked != null)
		{
			clicked();
		}
		GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.ButtonClick);
	}
}
