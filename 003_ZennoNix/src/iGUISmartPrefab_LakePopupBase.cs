/*
 * Drives a lake popup that either offers an unowned lake for purchase or lets the player manage
 * the fish in an owned lake, one fish collection per page. ShowLake resets to the first page, and
 * SetLake chooses buy or manage mode by ownership. Both modes fill the title, the capacity and the
 * buy-or-attraction area, then call ShowCollection, which fills one title cell and four fish cells
 * and records each cell's entry and population in m_cellDescriptions. Init must run before
 * ShowLake; OnShow subscribes to game events and caches unlock flags, and OnHide or OnDestroy
 * unsubscribes. While shown, Update re-renders populated cells every frame, and any profile update
 * rebuilds the whole view through SetLake.
 */
using ZennoNix;
using ZennoNix.Catalog;
using ZennoNix.Catalog.XMLModel;
using FishSpecies = ZennoNix.Catalog.FishSpecies;
using FishSpeciesCollection = ZennoNix.Catalog.FishSpeciesCollection;
using Lake = ZennoNix.Catalog.Lake;
using ZennoNix.ShopAndInventory;
using ZennoNix.UserProfile;
using System;
using UnityEngine;
using iGUI;

public abstract class iGUISmartPrefab_LakePopupBase : SmartObjectBase, IDialog, IDismissableDialog
{
	[HideInInspector]
	public iGUIPanel					lakePopup;
	[HideInInspector]
	public iGUIButton					lakeCrossButton;
	[HideInInspector]
	public iGUILabel					labelCapacity;
	[HideInInspector]
	public iGUIContainer				attractionContainer;
	[HideInInspector]
	public iGUILabel					labelAttraction;
	[HideInInspector]
	public iGUIContainer				buyButtonGizmo;
	[HideInInspector]
	public iGUIButton					prevButton;
	[HideInInspector]
	public iGUIButton					nextButton;
	[HideInInspector]
	public iGUIScrollView				lakeSV;
	[HideInInspector]
	public iGUIContainer				collectionContainer;

	/// <summary>
	/// Init is the default value of m_mode before the first ShowLake; only Buy and Manage have
	/// cases in ShowCollection's switches.
	/// </summary>
	private enum Mode
	{
		Init,
		Buy,
		Manage
	}

	private Mode					m_mode;

	/// <summary>
	/// Kept so HandleUserProfileUpdated can rebuild the view from the same lake object.
	/// </summary>
	private MOLake					m_lakeObject;
	/// <summary>
	/// Static lake description. In buy mode it comes from the lake object, in manage mode from the
	/// owned state's LakeDescription.
	/// </summary>
	private Lake					m_lakeInfo;
	/// <summary>
	/// Null in buy mode and set in manage mode. The Can* checks assert it is non-null, so they are
	/// only valid for owned lakes.
	/// </summary>
	private UPLake					m_lakeState;
	/// <summary>
	/// Holds whichever of three button prefabs CreateBuyButton built last, so the next call can
	/// remove it from the gizmo.
	/// </summary>
	private SmartPrefab				m_buyButton;
	/// <summary>
	/// Created once in CreateCells and reused for every page and mode. Because there are exactly
	/// four, a collection with more species shows only its first four.
	/// </summary>
	private SmartPrefab<iGUISmartPrefab_ObjLakeCellObject>[]		m_fishCells;
	private SmartPrefab<iGUISmartPrefab_ObjLakeCellShortObject>		m_titleCell;
	/// <summary>
	/// Parallel to m_fishCells by index. Update reads it to find which cells need a per-frame
	/// refresh.
	/// </summary>
	private CellDescription[]		m_cellDescriptions;

	private UserProfileManager		m_profileManager;
	/// <summary>
	/// Index into m_lakeInfo.FishCollections. SetLake does not reset it, so a profile update
	/// redraws the same page.
	/// </summary>
	private int						m_currentCollectionIndex;

	private bool					m_isVisible;

	/// <summary>
	/// These three flags are read only in InitOnShow, so they keep the values from when the dialog
	/// was last shown.
	/// </summary>
	private bool					m_isFishAddingUnlocked;
	private bool					m_isFishBreedingUnlocked;
	private bool					m_isFishRemovingUnlocked;

#region IDismissableDialog implementation
	/// <summary>
	/// Raised by OnDismissed from the close button and from the not-enough-resources handlers.
	/// </summary>
	public event System.Action<IDismissableDialog>				Dismissed;
#endregion

#region SmartObjectBase overrides
	/// <summary>
	/// Wires the three buttons, builds the cells and fetches the profile manager. ShowLake and
	/// every mode setter depend on m_profileManager and the cells, so this must run before any lake
	/// is shown.
	/// </summary>
	protected override void Init()
	{
		base.Init();

		lakeCrossButton.clickCallback += OnCrossButtonClick;
		prevButton.clickCallback += OnPrevButtonClick;
		nextButton.clickCallback += OnNextButtonClick;

		CreateCells();
		
		m_profileManager = GameObjectGameSingleton<UserProfileManager>.GetInstance();
	}
	
	/// <summary>
	/// Runs from OnShow. It hooks profile and fish events so the view redraws and plays sounds,
	/// turns on Update's timer refresh, and caches the unlock flags used by the Can* checks and the
	/// locked handlers.
	/// </summary>
	private void InitOnShow()
	{
		GameEventsManager.SharedInstance.UserProfileWasUpdated += HandleUserProfileUpdated;
		GameEventsManager.SharedInstance.FishSpeciesCollectionWasCompleted += HandleFishSpeciesCollectionWasCompleted;
		GameEventsManager.SharedInstance.FishAddedToLake += HandleFishAdded;
		GameEventsManager.SharedInstance.RemoveFishFromLake += HandleFishRemoved;
		
		m_isVisible = true;

		m_isFishAddingUnlocked = m_profileManager.Lakes.IsFishAddingUnlocked();
		m_isFishBreedingUnlocked = m_profileManager.Lakes.IsFishBreedingUnlocked();
		m_isFishRemovingUnlocked = m_profileManager.Lakes.IsFishRemovingUnlocked();
	}
	
	/// <summary>
	/// Mirrors InitOnShow. Removing a handler that was never added is a no-op for C# events, so
	/// calling this from both OnHide and OnDestroy is harmless.
	/// </summary>
	private void ResetOnHide()
	{
		GameEventsManager.SharedInstance.UserProfileWasUpdated -= HandleUserProfileUpdated;
		GameEventsManager.SharedInstance.FishSpeciesCollectionWasCompleted -= HandleFishSpeciesCollectionWasCompleted;
		GameEventsManager.SharedInstance.FishAddedToLake -= HandleFishAdded;
		GameEventsManager.SharedInstance.RemoveFishFromLake -= HandleFishRemoved;
		
		m_isVisible = false;
	}

	/// <summary>
	/// Removes this object's handlers from the shared event manager, so its events no longer call
	/// into a destroyed popup.
	/// </summary>
	private void OnDestroy()
	{
		ResetOnHide();
	}

	/// <summary>
	/// Each frame while shown, rebuilds every non-empty cell that has a population, so breeding and
	/// removing timers follow MainTimer.Now. Buy-mode cells always store a null population and are
	/// skipped. Manage cells for species not yet in the lake are also skipped and change only on a
	/// profile update.
	/// </summary>
	private void Update()
	{
		if (m_isVisible)
		{	
			// actualization fish timer
			foreach (CellDescription cd in m_cellDescriptions)
			{
				if (!cd.isEmpty && cd.population != null)
				{
					// SetupManageCell fetches the population again itself; cd.population only
					// decides whether the cell is refreshed.
					SetupManageCell(cd.cell, cd.entry);
				}
			}
		}
	}
#endregion

	/// <summary>
	/// Entry point for showing a lake; always starts at the first fish collection.
	/// </summary>
	public void ShowLake(MOLake lake)
	{
		m_currentCollectionIndex = 0;
		SetLake(lake);
	}

	/// <summary>
	/// Shared by ShowLake and the profile-update handler. Once a purchase makes the lake owned, the
	/// next profile update switches the popup from buy to manage mode here.
	/// </summary>
	private void SetLake(MOLake lake)
	{
		m_lakeObject = lake;

		if (m_profileManager.Lakes.IsLakeOwned(lake.LakeInfo))
		{
			SetManageMode(lake.LakeState);
		}
		else
		{
			SetBuyMode(lake.LakeInfo);
		}
	}

	/// <summary>
	/// Prepares a preview of an unowned lake: a price button and the capacity the lake's starting
	/// fish would take.
	/// </summary>
	private void SetBuyMode(Lake lake)
	{
		IxleNor.Debug.Assert(lake != null);
		
		m_lakeInfo = lake;
		m_lakeState = null;
		m_mode = Mode.Buy;
		
		lakePopup.label.text = m_lakeInfo.XmlModel.Name;
		
		CreateBuyButton();
		
		// The capacity label uses the subclass format. For example, a format of "{0}/{1}" with 3
		// taken out of 5 species shows "3/5".
		int currentAmount = m_profileManager.Lakes.GetLakeFishInitialCapacityTaken(m_lakeInfo);
		SetCapacity(currentAmount, lake.XmlModel.MaximumFishSpeciesNumber);
		
		ShowCollection(m_currentCollectionIndex);
	}

	/// <summary>
	/// Prepares an owned lake: the attraction total replaces the buy button, and capacity counts
	/// the fish actually in the lake.
	/// </summary>
	private void SetManageMode(UPLake state)
	{
		IxleNor.Debug.Assert(state != null);
		
		m_lakeInfo = state.LakeDescription;
		m_lakeState = state;
		m_mode = Mode.Manage;
		
		lakePopup.label.text = m_lakeInfo.XmlModel.Name;
		
		// CreateAttractionLabel and CreateBuyButton each enable their own container and disable
		// the other, so only one of the two areas is visible per mode.
		CreateAttractionLabel();
		
		SetCapacity(m_profileManager.Lakes.GetLakeFishCapacityTaken(m_lakeState), 
		            m_lakeInfo.XmlModel.MaximumFishSpeciesNumber);
		
		ShowCollection(m_currentCollectionIndex);
	}

	/// <summary>
	/// Builds one title cell and the fish cells inside collectionContainer, with order 0 for the
	/// title and 1 to 4 for the fish cells.
	/// </summary>
	private void CreateCells()
	{
		m_titleCell = SmartPrefab<iGUISmartPrefab_ObjLakeCellShortObject>.Create(collectionContainer);
		m_titleCell.GuiElement.setOrder(0);
		m_titleCell.GuiElement.setPosition(Vector3.zero);
		
		m_fishCells = new SmartPrefab<iGUISmartPrefab_ObjLakeCellObject>[4];
		m_cellDescriptions = new CellDescription[4];

		for (int i = 0; i < m_fishCells.Length; i++)
		{
			SmartPrefab<iGUISmartPrefab_ObjLakeCellObject> fishCell = SmartPrefab<iGUISmartPrefab_ObjLakeCellObject>.Create(collectionContainer);
			fishCell.GuiElement.setOrder(i + 1);
			fishCell.GuiElement.setPosition(Vector3.zero);
			fishCell.GuiElement.setWidth(1.0f);
			
			m_fishCells[i] = fishCell;
			m_cellDescriptions[i] = new CellDescription();
		}
	}

	/// <summary>
	/// Rebuilds the buy button from current conditions. If unlock conditions fail, it builds a red
	/// button titled with the lock reason. If only money is short, it builds a red button showing
	/// the buy label and price. Otherwise it builds a green priced button that calls OnBuy. Both
	/// red variants open OnLocked instead of buying.
	/// </summary>
	private void CreateBuyButton()
	{
		if (m_buyButton != null)
		{
			m_buyButton.GuiElement.RemoveFromParent();
			m_buyButton = null;
		}

		int buyingPriceAmount;
		Currency buyingPriceCurrency;
		GameObjectGameSingleton<UserProfileManager>.GetInstance().Lakes.GetLakeBuyPrice(m_lakeInfo, out buyingPriceAmount, out buyingPriceCurrency);
		
		bool shouldBeLocked = false;
		string lockedButtonTitle = null;

		if (!shouldBeLocked)
		{
			UnlockConditionVariants lakeUnlockConditionVariants = m_lakeInfo.UnlockConditionVariants;
			UnlockConditionCheckingResult checkingResult = ShopAndInventoryHelper.CheckUnlockConditionVariantsNullable(lakeUnlockConditionVariants);
			// A null checking result counts as having no conditions, so the lake stays unlocked.
			if (checkingResult != null && checkingResult.Result == false)
			{
				shouldBeLocked = true;
				lockedButtonTitle = ShopAndInventoryHelper.GetLockedButtonTitle(checkingResult);
			}
		}

		if (!shouldBeLocked)
		{
			bool enoughResources = GameObjectGameSingleton<UserProfileManager>.GetInstance().Resource.HaveEnoughMoneyOrCoins(buyingPriceAmount, buyingPriceCurrency);
			if (!enoughResources)
			{
				shouldBeLocked = true;
				// A null title here selects the red priced variant below rather than the
				// reason-titled one.
				lockedButtonTitle = null;
			}
		}

		if (shouldBeLocked)
		{
			// Reaching here with a null title means only the resource check failed.
			if (lockedButtonTitle == null)
			{
				var button = SmartPrefab<iGUISmartPrefab_ButtonBigRedVeryLongCurrencyObject>.Create(buyButtonGizmo);
				lockedButtonTitle = Localization.Translate("IDS_DIALOG_LAKE_BUTTON_BUY");
				button.Script.SetLabel(lockedButtonTitle, buyingPriceAmount.ToString(), buyingPriceCurrency);
				button.Script.SetClickAction(OnLocked);
				
				m_buyButton = button;
			}
			else
			{
				var button = SmartPrefab<iGUISmartPrefab_ButtonBigRedVeryLongObject>.Create(buyButtonGizmo);
				button.Script.SetLabel(lockedButtonTitle);
				button.Script.SetClickAction(OnLocked);
				
				m_buyButton = button;
			}
		}
		else
		{
			var button = SmartPrefab<iGUISmartPrefab_ButtonBigGreenVeryLongCurrencyObject>.Create(buyButtonGizmo);
			button.Script.SetLabel(Localization.Translate("IDS_DIALOG_LAKE_BUTTON_BUY"), buyingPriceAmount.ToString(), buyingPriceCurrency);
			button.Script.SetClickAction(OnBuy);
			
			m_buyButton = button;
		}
		
		// Stretches the new button over the whole gizmo area.
		m_buyButton.GuiElement.setPositionAndSize(new Rect(0.0f, 0.0f, 1.0f, 1.0f));

		buyButtonGizmo.enabled = true;
		
		attractionContainer.enabled = false;
	}

	/// <summary>
	/// Stores the page index, updates the arrows, then fills the title cell and the four fish
	/// cells. The index must be within m_lakeInfo.FishCollections; the arrow handlers clamp it.
	/// </summary>
	private void ShowCollection(int index)
	{
		m_currentCollectionIndex = index;

		UpdatePrevNextButtons();
		
		FishCollectionEntry collection = m_lakeInfo.FishCollections[index];
		switch (m_mode)
		{
		case Mode.Buy:
			// Buy mode always shows 0 owned. For example, a five-species collection with
			// attraction level 2 reads 0 of 5 with "+2".
			m_titleCell.Script.SetValues(collection.Collection.XmlModel.Title, 0, 
			                             collection.Collection.FishSpecies.Length, 
			                             "+" + collection.Collection.XmlModel.AttractionLevel,
			                             Currency.Attraction);
			break;
			
		case Mode.Manage:
			// Manage mode shows how many of the collection's species are fully owned in this lake.
			int fullyOwnedCount = m_profileManager.Lakes.GetLakeFishFullyOwnedInCollection(m_lakeState, collection);
			m_titleCell.Script.SetValues(collection.Collection.XmlModel.Title, fullyOwnedCount, 
			                             collection.Collection.FishSpecies.Length,
			                             "+" + collection.Collection.XmlModel.AttractionLevel,
			                             Currency.Attraction);
			break;
		}

		for (int i = 0; i < m_fishCells.Length; i++)
		{
			SmartPrefab<iGUISmartPrefab_ObjLakeCellObject> fishCell = m_fishCells[i];
			
			// For a collection with two species, cells 0 and 1 are filled, while cells 2 and 3 are
			// disabled and their descriptions cleared so Update skips them.
			if (i < collection.Species.Count)
			{
				FishSpeciesEntry entry = collection.Species[i];
				
				switch (m_mode)
				{
				case Mode.Buy:					
					SetupViewCell(fishCell, entry);
					
					m_cellDescriptions[i].isEmpty = false;
					m_cellDescriptions[i].cell = fishCell;
					m_cellDescriptions[i].entry = entry;
					// A null population keeps Update from turning preview cells into manage cells.
					m_cellDescriptions[i].population = null;
					break;
					
				case Mode.Manage:					
					SetupManageCell(fishCell, entry);
					
					m_cellDescriptions[i].isEmpty = false;
					m_cellDescriptions[i].cell = fishCell;
					m_cellDescriptions[i].entry = entry;
					// Stays null for a species not yet added, so such cells are left out of the
					// per-frame refresh.
					m_cellDescriptions[i].population = m_profileManager.Lakes.GetLakeFishPopulation(m_lakeState, entry.FishSpecies);
					break;
				}

				fishCell.GuiElement.enabled = true;
			}
			else
			{
				m_cellDescriptions[i].isEmpty = true;
				m_cellDescriptions[i].cell = null;
				m_cellDescriptions[i].entry = null;
				m_cellDescriptions[i].population = null;

				fishCell.GuiElement.enabled = false;
			}
		}
	}

	/// <summary>
	/// Preview cell for buy mode: the species is shown at the amount the lake starts with, with
	/// view-only buttons.
	/// </summary>
	private void SetupViewCell(SmartPrefab<iGUISmartPrefab_ObjLakeCellObject> fishCell, FishSpeciesEntry entry)
	{
		fishCell.Script.Reset();

		SetupBasicCellParameters(fishCell, entry, entry.StartAmount);
		
		fishCell.Script.SetViewOnlyButtons(entry.StartAmount);
	}

	/// <summary>
	/// Manage cell with three branches. With no population, the species shows as none with add and
	/// buy buttons. An Idle population gets breed and remove buttons. Any other state gets a timer
	/// with finish and cancel buttons. Reset runs first because the cell is reused across pages and
	/// frames.
	/// </summary>
	private void SetupManageCell(SmartPrefab<iGUISmartPrefab_ObjLakeCellObject> fishCell, FishSpeciesEntry entry)
	{
		fishCell.Script.Reset();

		UPFishPopulation population = m_profileManager.Lakes.GetLakeFishPopulation(m_lakeState, entry.FishSpecies);
		
		if (population == null)
		{
			SetupBasicCellParameters(fishCell, entry, FishSpeciesAmount.none);
			
			SetupAddBuyCellParameters(fishCell, entry);
			return;
		}
		
		SetupBasicCellParameters(fishCell, entry, population.Amount);
		
		if (population.State != UPFishPopulation.FP_STATE.Idle)
		{
			SetupBreedingCellParameters(fishCell, entry, population);
		}
		else
		{
			SetupBreedCellParameters(fishCell, entry, population);
		}
	}

	/// <summary>
	/// Sets the fish image at the given amount. The attraction bonus is shown only for normal or
	/// abundant amounts, so small and none hide it.
	/// </summary>
	private void SetupBasicCellParameters(SmartPrefab<iGUISmartPrefab_ObjLakeCellObject> fishCell, FishSpeciesEntry entry, FishSpeciesAmount amount)
	{
		FishSpecies species = entry.FishSpecies;
		fishCell.Script.SetFishImage(species.XmlModel.Name, species.XmlModel.Image, amount);
		
		bool attractionVisible = (amount == FishSpeciesAmount.normal) || (amount == FishSpeciesAmount.abundant);
		fishCell.Script.SetFishBonus(string.Format("+{0}", species.XmlModel.AttractionLevel), Currency.Attraction, attractionVisible);
	}

	/// <summary>
	/// Both the add and the buy button always get a callback. When an action is not allowed, its
	/// locked variant explains why instead of acting. The lambdas capture this cell and entry.
	/// </summary>
	private void SetupAddBuyCellParameters(SmartPrefab<iGUISmartPrefab_ObjLakeCellObject> fishCell, FishSpeciesEntry entry)
	{
		FishSpecies species = entry.FishSpecies;
		
		int cost;
		Currency currency;
		// The price is split into an amount and a currency for the buy button's label.
		ShopAndInventoryHelper.ExtractCost(species.XmlModel.BuyingPrice.Cost, out cost, out currency);
		
		bool canAdd = CanAddFish(species);
		Action addCallback;
		
		if (canAdd)
		{
			addCallback = () => OnAddFish(fishCell, entry);
		}
		else
		{
			addCallback = () => OnAddFishLocked(fishCell, entry);
		}
		
		bool canBuy = CanBuyFish(species);
		Action buyCallback;
		
		if (canBuy)
		{
			buyCallback = () => OnBuyFish(fishCell, entry);
		}
		else
		{
			buyCallback = () => OnBuyFishLocked(fishCell, entry);
		}
		
		fishCell.Script.SetAddButtons(canAdd, addCallback, canBuy, cost, currency, buyCallback);
	}

	/// <summary>
	/// Idle population: the breed button is hidden for abundant amounts, and both costs are looked
	/// up even when locked so the buttons can show prices.
	/// </summary>
	private void SetupBreedCellParameters(SmartPrefab<iGUISmartPrefab_ObjLakeCellObject> fishCell, FishSpeciesEntry entry, UPFishPopulation population)
	{
		bool canBreedFish = CanBreedFish(population);
		Action breedCallback;
		
		if (canBreedFish)
		{
			breedCallback = () => OnBreedFish(fishCell, entry, population);
		}
		else
		{
			breedCallback = () => OnBreedFishLocked(fishCell, entry, population);
		}
		
		bool canRemoveFish = CanRemoveFish(population);
		Action removeCallback;
		
		if (canRemoveFish)
		{
			removeCallback = () => OnRemoveFish(fishCell, entry, population);
		}
		else
		{
			removeCallback = () => OnRemoveFishLocked(fishCell, entry, population);
		}

		bool breedIsVisible = (population.Amount != FishSpeciesAmount.abundant);
		int breedAmount; Currency breedCurrency;
		m_profileManager.Lakes.GetCostToBreed(population, out breedAmount, out breedCurrency);
		
		int removeAmount; Currency removeCurrency;
		m_profileManager.Lakes.GetCostToRemove(population, out removeAmount, out removeCurrency);

		fishCell.Script.SetBreedButtons(breedIsVisible, canBreedFish, breedAmount, breedCurrency, breedCallback, 
		                                canRemoveFish, removeAmount, removeCurrency, removeCallback);
	}

	/// <summary>
	/// Busy population: draws the timer and gates the finish button on affordability. Cancel is
	/// offered without any check.
	/// </summary>
	private void SetupBreedingCellParameters(SmartPrefab<iGUISmartPrefab_ObjLakeCellObject> fishCell, FishSpeciesEntry entry, UPFishPopulation population)
	{
		UpdateBreedingTimer(fishCell, entry, population);
		
		bool canFinished = CanFinishBreed(population);
		Action finishCallback;
		
		if (canFinished)
		{
			finishCallback = () => OnFinishBreed(fishCell, entry, population);
		}
		else
		{
			finishCallback = () => OnFinishBreedLocked(fishCell, entry, population);
		}
		
		Action cancelCallback = () => OnCancelBreed(fishCell, entry, population);

		int costAmount; Currency costCurrency;
		GetCostToFinishBreedOrRemove(population, out costAmount, out costCurrency);
		
		fishCell.Script.SetBreedingButtons(canFinished, costAmount, costCurrency, finishCallback, cancelCallback);
	}

	/// <summary>
	/// Remaining time is the total minus the time since GrowthTime. For example, a 10-minute breed
	/// whose GrowthTime was 4 minutes ago shows 6 minutes. The value is passed on as is, even if
	/// elapsed time exceeds the total. Idle populations return early and leave the timer untouched.
	/// </summary>
	private void UpdateBreedingTimer(SmartPrefab<iGUISmartPrefab_ObjLakeCellObject> fishCell, FishSpeciesEntry entry, UPFishPopulation population)
	{
		string message = string.Empty;
		TimeSpan timeToBreedOrRemove = TimeSpan.Zero;

		if (population.State == UPFishPopulation.FP_STATE.Breeding)
		{
			message = Localization.Translate("IDS_DIALOG_LAKE_LABEL_BREEDING");
			timeToBreedOrRemove = m_profileManager.Lakes.GetTimeToBreed(population).Value;
		}
		else if (population.State == UPFishPopulation.FP_STATE.Removing)
		{
			message = Localization.Translate("IDS_DIALOG_LAKE_LABEL_REMOVING");
			timeToBreedOrRemove = m_profileManager.Lakes.GetTimeToRemove(population).Value;
		}
		else
		{
			return;
		}

		TimeSpan elapsedTime = MainTimer.Now - population.GrowthTime;
		TimeSpan timeLeaveToBreedOrRemove = timeToBreedOrRemove - elapsedTime;

		fishCell.Script.SetTimer(message, timeLeaveToBreedOrRemove, timeToBreedOrRemove);
	}

	/// <summary>
	/// Three gates, checked in order: adding must be unlocked, the lake must not be full, and the
	/// species must be in the inventory. OnAddFishLocked repeats these same tests to list the
	/// failing ones.
	/// </summary>
	private bool CanAddFish(FishSpecies species)
	{
		IxleNor.Debug.Assert(m_lakeState != null, "Lake is not owned", "lake: {0}", m_lakeInfo);
		IxleNor.Debug.Assert(m_profileManager.Lakes.GetLakeFishPopulation(m_lakeState, species) == null, 
		                        "Fish already owned in this lake", "lake: {0},\n fish: {1}", m_lakeInfo, species);
		
		if (!m_isFishAddingUnlocked) return false;
		if (m_profileManager.Lakes.IsLakeFull(m_lakeState)) return false;
		if (!m_profileManager.Inventory.HaveFishInInventory(species)) return false;
		
		return true;
	}

	/// <summary>
	/// Only calls the lake service. The cell itself is redrawn when a profile update rebuilds the
	/// view.
	/// </summary>
	private void OnAddFish(SmartPrefab<iGUISmartPrefab_ObjLakeCellObject> fishCell, FishSpeciesEntry entry)
	{
		m_profileManager.Lakes.AddFishToLake(m_lakeState, entry.FishSpecies);
	}

	/// <summary>
	/// Adds one lock reason per failing gate, so several reasons can appear together, then places
	/// the sheet at the cell's add button.
	/// </summary>
	private void OnAddFishLocked(SmartPrefab<iGUISmartPrefab_ObjLakeCellObject> fishCell, FishSpeciesEntry entry)
	{
		SmartPrefab<iGUISmartPrefab_ActionSheet> s = PopupBase.Create<iGUISmartPrefab_ActionSheet>();
		
		if (!m_isFishAddingUnlocked)
		{
			ShopAndInventoryHelper.FillActionSheetWithAdditionalLocks(s.Script, m_profileManager.Lakes.GetLockReasonsForAdding());
		}
		
		if (m_profileManager.Lakes.IsLakeFull(m_lakeState))
		{
			ShopAndInventoryHelper.FillActionSheetWithAdditionalLocks(s.Script, new AdditionalLockReason[]
			                                                          {
				new AdditionalLockReason(Localization.Translate("IDS_DIALOG_LAKE_MESSAGE_LAKE_IS_FULL"))
			});
		}
		
		if (!m_profileManager.Inventory.HaveFishInInventory(entry.FishSpecies))
		{
			ShopAndInventoryHelper.FillActionSheetWithAdditionalLocks(s.Script, new AdditionalLockReason[]
			                                                          {
				new AdditionalLockReason(string.Format(Localization.Translate("IDS_DIALOG_LAKE_MESSAGE_NEED_FISH_WITH_ROE"), entry.FishSpecies.XmlModel.Name))
			});
		}
		
		s.Script.AutoSize();
		s.Script.SetPosition(fishCell.Script.GetAddButtonRect());
	}
	
	/// <summary>
	/// Shares the first two gates with CanAddFish, but checks the species price and its unlock
	/// conditions instead of the inventory. A null condition result does not lock.
	/// </summary>
	private bool CanBuyFish(FishSpecies species)
	{
		IxleNor.Debug.Assert(m_lakeState != null, "Lake is not owned", "lake: {0}", m_lakeInfo);
		IxleNor.Debug.Assert(m_profileManager.Lakes.GetLakeFishPopulation(m_lakeState, species) == null, 
		                        "Fish already owned in this lake", "lake: {0},\n fish: {1}", m_lakeInfo, species);
		
		if (!m_isFishAddingUnlocked) return false;
		if (m_profileManager.Lakes.IsLakeFull(m_lakeState)) return false;
		if (!m_profileManager.Resource.HaveEnoughMoneyOrCoins(species.XmlModel.BuyingPrice.Cost)) return false;

		UnlockConditionCheckingResult checkingResult = ShopAndInventoryHelper.CheckUnlockConditionVariantsNullable(species.UnlockConditionVariants);
		if (checkingResult != null && !checkingResult.Result) return false;
		
		return true;
	}
	
	private void OnBuyFish(SmartPrefab<iGUISmartPrefab_ObjLakeCellObject> fishCell, FishSpeciesEntry entry)
	{
		GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.ButtonBuy);
		m_profileManager.Lakes.BuyFishToLake(m_lakeState, entry.FishSpecies);
	}

	/// <summary>
	/// Lists the unlock and capacity reasons itself and delegates the cost and condition reasons to
	/// the helper. The helper gets the not-enough handlers so it can route to the resource flow.
	/// </summary>
	private void OnBuyFishLocked(SmartPrefab<iGUISmartPrefab_ObjLakeCellObject> fishCell, FishSpeciesEntry entry)
	{
		SmartPrefab<iGUISmartPrefab_ActionSheet> s = PopupBase.Create<iGUISmartPrefab_ActionSheet>();
		
		if (!m_isFishAddingUnlocked)
		{
			ShopAndInventoryHelper.FillActionSheetWithAdditionalLocks(s.Script, m_profileManager.Lakes.GetLockReasonsForAdding());
		}
		
		if (m_profileManager.Lakes.IsLakeFull(m_lakeState))
		{
			ShopAndInventoryHelper.FillActionSheetWithAdditionalLocks(s.Script, new AdditionalLockReason[]
			                                                          {
				new AdditionalLockReason(Localization.Translate("IDS_DIALOG_LAKE_MESSAGE_LAKE_IS_FULL"))
			});
		}
		
		ShopAndInventoryHelper.FillActionSheetWithCostCheck(s.Script, entry.FishSpecies.XmlModel.BuyingPrice.Cost, HandleNotEnoughMoney, HandleNotEnoughCoins);
		ShopAndInventoryHelper.FillActionSheetWithLockConditionsCheck(s.Script, entry.FishSpecies.UnlockConditionVariants);
		
		s.Script.AutoSize();
		s.Script.SetPosition(fishCell.Script.GetBuyButtonRect());
	}

	/// <summary>
	/// Only a normal amount can breed. Because the breed button hides only for abundant, a small
	/// population shows the button but locked.
	/// </summary>
	private bool CanBreedFish(UPFishPopulation population)
	{
		IxleNor.Debug.Assert(m_lakeState != null, "Lake is not owned", "lake: {0}", m_lakeInfo);
		IxleNor.Debug.Assert(population.State == UPFishPopulation.FP_STATE.Idle, 
		                        "Fish is not idle", "lake: {0},\n population: {1}", m_lakeInfo, population);
		
		if (!m_isFishBreedingUnlocked) return false;
		if (population.Amount != FishSpeciesAmount.normal) return false;
		
		int amount; Currency currency;
		m_profileManager.Lakes.GetCostToBreed(population, out amount, out currency);
		
		if (!m_profileManager.Resource.HaveEnoughMoneyOrCoins(amount, currency)) return false;
		
		return true;
	}

	private void OnBreedFish(SmartPrefab<iGUISmartPrefab_ObjLakeCellObject> fishCell, FishSpeciesEntry entry, UPFishPopulation population)
	{
		GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.ButtonBuy);
		m_profileManager.Lakes.StartBreeding(population);
	}

	/// <summary>
	/// Lists the breeding lock reasons when breeding is not unlocked, then the cost check, anchored
	/// at the breed button.
	/// </summary>
	private void OnBreedFishLocked(SmartPrefab<iGUISmartPrefab_ObjLakeCellObject> fishCell, FishSpeciesEntry entry, UPFishPopulation population)
	{
		SmartPrefab<iGUISmartPrefab_ActionSheet> s = PopupBase.Create<iGUISmartPrefab_ActionSheet>();
		
		if (!m_isFishBreedingUnlocked)
		{
			ShopAndInventoryHelper.FillActionSheetWithAdditionalLocks(s.Script, m_profileManager.Lakes.GetLockReasonsForBreeding());
		}
		
		int amount; Currency currency;
		m_profileManager.Lakes.GetCostToBreed(population, out amount, out currency);
		
		ShopAndInventoryHelper.FillActionSheetWithCostCheck(s.Script, amount, currency, HandleNotEnoughMoney, HandleNotEnoughCoins);
		
		s.Script.AutoSize();
		s.Script.SetPosition(fishCell.Script.GetBreedButtonRect());
	}

	/// <summary>
	/// Removal depends only on the unlock flag and on being able to afford the removal cost,
	/// whatever the amount.
	/// </summary>
	private bool CanRemoveFish(UPFishPopulation population)
	{
		IxleNor.Debug.Assert(m_lakeState != null, "Lake is not owned", "lake: {0}", m_lakeInfo);
		IxleNor.Debug.Assert(population.State == UPFishPopulation.FP_STATE.Idle, 
		                        "Fish is not idle", "lake: {0},\n population: {1}", m_lakeInfo, population);
		
		if (!m_isFishRemovingUnlocked) return false;

		int amount; Currency currency;
		m_profileManager.Lakes.GetCostToRemove(population, out amount, out currency);
		
		if (!m_profileManager.Resource.HaveEnoughMoneyOrCoins(amount, currency)) return false;
		
		return true;
	}

	/// <summary>
	/// A normal-amount population asks for confirmation before removal starts. Other amounts start
	/// removing at once. The No choice passes a null callback.
	/// </summary>
	private void OnRemoveFish(SmartPrefab<iGUISmartPrefab_ObjLakeCellObject> fishCell, FishSpeciesEntry entry, UPFishPopulation population)
	{
		if (population.Amount == FishSpeciesAmount.normal)
		{
			Action yesCallback = () =>
			{
				GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.ButtonBuy);
				m_profileManager.Lakes.StartRemoving(population);
			};
			
			string message = Localization.Translate("IDS_DIALOG_LAKE_REMOVE_FISH_ALERT");

			GameObjectSceneSingleton<ManagementLogicDirector>.GetInstance().GUIDirector.Messages.ShowYesNoAlert(message, yesCallback, null);
			return;
		}

		GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.ButtonBuy);
		m_profileManager.Lakes.StartRemoving(population);
	}

	/// <summary>
	/// Lists the removal lock reasons when removing is not unlocked, then the cost check, anchored
	/// at the remove button.
	/// </summary>
	private void OnRemoveFishLocked(SmartPrefab<iGUISmartPrefab_ObjLakeCellObject> fishCell, FishSpeciesEntry entry, UPFishPopulation population)
	{
		SmartPrefab<iGUISmartPrefab_ActionSheet> s = PopupBase.Create<iGUISmartPrefab_ActionSheet>();
		
		if (!m_isFishRemovingUnlocked)
		{
			ShopAndInventoryHelper.FillActionSheetWithAdditionalLocks(s.Script, m_profileManager.Lakes.GetLockReasonsForRemoving());
		}

		int amount; Currency currency;
		m_profileManager.Lakes.GetCostToRemove(population, out amount, out currency);
		
		ShopAndInventoryHelper.FillActionSheetWithCostCheck(s.Script, amount, currency, HandleNotEnoughMoney, HandleNotEnoughCoins);
		
		s.Script.AutoSize();
		s.Script.SetPosition(fishCell.Script.GetRemoveButtonRect());
	}

	/// <summary>
	/// Finishing early depends only on affording the speed-up cost for the current breeding or
	/// removing state.
	/// </summary>
	private bool CanFinishBreed(UPFishPopulation population)
	{
		IxleNor.Debug.Assert(m_lakeState != null, "Lake is not owned", "lake: {0}", m_lakeInfo);
		IxleNor.Debug.Assert(population.State == UPFishPopulation.FP_STATE.Breeding || 
		                        population.State == UPFishPopulation.FP_STATE.Removing, 
		                        "Fish is not breeding or removing", "lake: {0},\n population: {1}", m_lakeInfo, population);
		
		int amount; Currency currency;
		GetCostToFinishBreedOrRemove(population, out amount, out currency);
		
		if (!m_profileManager.Resource.HaveEnoughMoneyOrCoins(amount, currency)) return false;
		
		return true;
	}

	/// <summary>
	/// Speeds up whichever process is running. Any state other than Breeding or Removing asserts
	/// and throws.
	/// </summary>
	private void OnFinishBreed(SmartPrefab<iGUISmartPrefab_ObjLakeCellObject> fishCell, FishSpeciesEntry entry, UPFishPopulation population)
	{
		GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.ButtonBuy);

		switch (population.State)
		{
		case UPFishPopulation.FP_STATE.Breeding:
			m_profileManager.Lakes.SpeedupBreeding(population);
			break;
			
		case UPFishPopulation.FP_STATE.Removing:
			m_profileManager.Lakes.SpeedupRemoving(population);
			break;
			
		default:
			IxleNor.Debug.Assert(false, "Fish is not breeding or removing", "lake: {0},\n population: {1}", m_lakeInfo, population);
			throw new Exception();
		}
	}

	/// <summary>
	/// The only listed reason is the cost check, matching CanFinishBreed.
	/// </summary>
	private void OnFinishBreedLocked(SmartPrefab<iGUISmartPrefab_ObjLakeCellObject> fishCell, FishSpeciesEntry entry, UPFishPopulation population)
	{
		SmartPrefab<iGUISmartPrefab_ActionSheet> s = PopupBase.Create<iGUISmartPrefab_ActionSheet>();

		int amount; Currency currency;
		GetCostToFinishBreedOrRemove(population, out amount, out currency);
		
		ShopAndInventoryHelper.FillActionSheetWithCostCheck(s.Script, amount, currency, HandleNotEnoughMoney, HandleNotEnoughCoins);
		
		s.Script.AutoSize();
		s.Script.SetPosition(fishCell.Script.GetSpeedupButtonRect());
	}
	
	/// <summary>
	/// Chooses the confirmation text and the cancel action by state. A breeding population at small
	/// amount gets the add-cancel wording instead of the breed-cancel wording. The cancel runs only
	/// if the player confirms.
	/// </summary>
	private void OnCancelBreed(SmartPrefab<iGUISmartPrefab_ObjLakeCellObject> fishCell, FishSpeciesEntry entry, UPFishPopulation population)
	{
		string message = String.Empty;
		Action yesCallback;
		
		switch (population.State)
		{
		case UPFishPopulation.FP_STATE.Breeding:
			if (population.Amount == FishSpeciesAmount.small)
			{
				message = Localization.Translate("IDS_DIALOG_LAKE_CANCEL_ADD_FISH_ALERT");
			}
			else
			{
				message = Localization.Translate("IDS_DIALOG_LAKE_CANCEL_BREED_FISH_ALERT");
			}
			yesCallback = () => m_profileManager.Lakes.CancelBreeding(population);
			break;
			
		case UPFishPopulation.FP_STATE.Removing:
			message = Localization.Translate("IDS_DIALOG_LAKE_CANCEL_REMOVE_FISH_ALERT");
			yesCallback = () => m_profileManager.Lakes.CancelRemoving(population);
			break;
			
		default:
			IxleNor.Debug.Assert(false, "Fish is not breeding or removing", "lake: {0},\n population: {1}", m_lakeInfo, population);
			throw new Exception();
		}

		GameObjectSceneSingleton<ManagementLogicDirector>.GetInstance().GUIDirector.Messages.ShowYesNoAlert(message, yesCallback, null);
	}

	/// <summary>
	/// Dispatches the finish cost by state. The default case throws, so every normal return assigns
	/// both out values.
	/// </summary>
	private void GetCostToFinishBreedOrRemove(UPFishPopulation population, out int amount, out Currency currency)
	{
		switch (population.State)
		{
		case UPFishPopulation.FP_STATE.Breeding:
			m_profileManager.Lakes.GetCostToFinishBreeding(population, out amount, out currency);
			break;
			
		case UPFishPopulation.FP_STATE.Removing:
			m_profileManager.Lakes.GetCostToFinishRemoving(population, out amount, out currency);
			break;
			
		default:
			IxleNor.Debug.Assert(false, "Fish is not breeding or removing", "lake: {0},\n population: {1}", m_lakeInfo, population);
			throw new Exception();
		}
	}

	/// <summary>
	/// SetManageMode asserts m_lakeState is non-null before this runs; the else branch would show
	/// "+0".
	/// </summary>
	private void CreateAttractionLabel()
	{
		buyButtonGizmo.enabled = false;
		attractionContainer.enabled = true;

		int lakeAttraction;
		if (m_lakeState != null)
		{
			lakeAttraction = m_profileManager.Lakes.GetLakeAttraction(m_lakeState);
		}
		else
		{
			lakeAttraction = 0;
		}

		labelAttraction.label.text = string.Format("+{0}", lakeAttraction);
	}
	
	/// <summary>
	/// Marks an arrow passive at either end of the list. With three collections, index 0 disables
	/// prev and index 2 disables next. A single collection disables both.
	/// </summary>
	private void UpdatePrevNextButtons()
	{
		if (m_currentCollectionIndex <= 0)
		{
			prevButton.passive = true;
		}
		else
		{
			prevButton.passive = false;
		}

		if (m_currentCollectionIndex >= m_lakeInfo.FishCollections.Length - 1)
		{
			nextButton.passive = true;
		}
		else
		{
			nextButton.passive = false;
		}
	}
	
#region iGUI callbacks

	/// <summary>
	/// Closing only raises Dismissed; hiding the dialog is left to its listeners.
	/// </summary>
	private void OnCrossButtonClick(iGUIElement caller)
	{
		GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.ButtonClick);
		OnDismissed();
	}
	
	private void OnPrevButtonClick(iGUIElement caller)
	{
		GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.ButtonClick);
		// The clamp keeps the index at 0 even if this runs at the first page.
		m_currentCollectionIndex--;
		if (m_currentCollectionIndex < 0)
		{
			m_currentCollectionIndex = 0;
		}
		
		ShowCollection(m_currentCollectionIndex);
	}
	
	private void OnNextButtonClick(iGUIElement caller)
	{
		GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.ButtonClick);
		m_currentCollectionIndex++;
		// Clamping at the last index means, with three collections, going from 1 to 2 stays at 2,
		// and a further click redraws page 2.
		if (m_currentCollectionIndex >= m_lakeInfo.FishCollections.Length - 1)
		{
			m_currentCollectionIndex = m_lakeInfo.FishCollections.Length - 1;
		}
		
		ShowCollection(m_currentCollectionIndex);
	}
#endregion

#region Game event handlers
	/// <summary>
	/// Any profile change rebuilds the mode, labels, buttons and current page from fresh state.
	/// </summary>
	private void HandleUserProfileUpdated(UPProfile obj)
	{
		SetLake(m_lakeObject);
	}
	
	private void HandleFishSpeciesCollectionWasCompleted(FishSpeciesCollection collection)
	{
		GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.FishCollectionComplete);
	}
	
	private void HandleFishAdded(Lake lake, FishSpecies species)
	{
		GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.FishAddedToLake);
	}
	
	private void HandleFishRemoved(Lake lake, FishSpecies species)
	{
		GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.FishRemovedFromLake);
	}
#endregion

	/// <summary>
	/// Buys the lake; the mode switch then comes through SetLake on a profile update.
	/// </summary>
	private void OnBuy()
	{
		GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.ButtonBuy);
		GameObjectGameSingleton<UserProfileManager>.GetInstance().Lakes.BuyLake(m_lakeInfo);
	}

	/// <summary>
	/// Opens a sheet listing the lake's unlock conditions and buy cost, anchored on the buy button
	/// area.
	/// </summary>
	private void OnLocked()
	{
		SmartPrefab<iGUISmartPrefab_ActionSheet> s = PopupBase.Create<iGUISmartPrefab_ActionSheet>();
		ShopAndInventoryHelper.FillActionSheetForBuyableEntity(s.Script, null, m_lakeInfo.UnlockConditionVariants, 
		                                                       m_lakeInfo.XmlModel.BuyingCost.Cost, HandleNotEnoughMoney, HandleNotEnoughCoins);
		s.Script.AutoSize();
		s.Script.SetPosition(buyButtonGizmo.getAbsoluteRect());
	}

	/// <summary>
	/// Dismisses the popup before handing off to the resource spend controller.
	/// </summary>
	private void HandleNotEnoughCoins()
	{
		OnDismissed();
		GameObjectSceneSingleton<ResourceSpendController>.GetInstance().HandleNotEnoughCoins(false);
	}
	
	private void HandleNotEnoughMoney()
	{
		OnDismissed();
		GameObjectSceneSingleton<ResourceSpendController>.GetInstance().HandleNotEnoughMoney(false);
	}

	/// <summary>
	/// The event is null when nothing subscribed, so it is checked before raising.
	/// </summary>
	private void OnDismissed()
	{
		if (Dismissed != null)
		{
			Dismissed(this);
		}
	}
	
	/// <summary>
	/// Fills the capacity label with the subclass format, taken first and maximum second.
	/// </summary>
	private void SetCapacity(int current, int total)
	{
		this.labelCapacity.label.text = String.Format(this.GetCapacityFormat(), current, total);
	}

	/// <summary>
	/// The only member a subclass must supply; it must accept the taken count as {0} and the
	/// maximum as {1}.
	/// </summary>
	protected abstract string GetCapacityFormat();
	
#region IDialog implementation
	public iGUIElement GetRootElement()
	{
		return this.lakePopup;
	}
	
	/// <summary>
	/// Plays the popup sound and starts event handling and timer updates. Unlock flags are read at
	/// this point.
	/// </summary>
	public void OnShow()
	{
		GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.OtherPopups);
		InitOnShow();
	}
	
	public void OnHide()
	{
		ResetOnHide();
	}
#endregion

	/// <summary>
	/// Per-cell record that tells Update what each fish cell shows. isEmpty starts true, so Update
	/// skips every cell before the first ShowCollection.
	/// </summary>
	private class CellDescription
	{
		public SmartPrefab<iGUISmartPrefab_ObjLakeCellObject> cell;
		public FishSpeciesEntry entry;
		public UPFishPopulation population;
		public bool isEmpty = true;
	}
}
