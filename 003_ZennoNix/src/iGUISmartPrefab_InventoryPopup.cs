/*
 * Shows the player's inventory as a popup with seven category tabs over a grid of item cells,
 * paged by prev/next buttons. Init wires the buttons, builds the category descriptors and their
 * tab buttons, then opens the tackle tab. Each Show method marks its tab selected, reads the
 * current user profile, wraps every entry in a cell controller through the overloaded
 * CreateCellController factories, and hands the array to ShowItems. ShowItems stores it in m_items
 * and draws a page from m_currentOffset onto the reused m_itemCells. While shown, profile updates
 * rebuild the selected category at the same page; item events can dismiss the popup through
 * Dismissed.
 */
using System;
using System.Linq;
using iGUI;
using log4net;
using ZennoNix;
using ZennoNix.Catalog;
using ZennoNix.ShopAndInventory;
using ZennoNix.UserProfile;
using UnityEngine;

/// <summary>
/// Representation of inventory popup object
/// </summary>
public class iGUISmartPrefab_InventoryPopup : SmartObjectBase, IDialog, IDismissableDialog
{
    /// <summary>
    /// Shared logger for the debug messages written on refresh and by the fish handlers.
    /// </summary>
    private static ILog LOG = LogManager.GetLogger(typeof (iGUISmartPrefab_InventoryPopup));

    /// <summary>
    /// Cell index divided by this picks the row container, and the remainder gives the order within
    /// the row.
    /// </summary>
    private const int ITEMS_PER_ROW = 4;
    /// <summary>
    /// Page size is fixed per instance: one row of 4 on small screens, two rows (8 cells)
    /// otherwise.
    /// </summary>
    private readonly int ITEMS_PER_PAGE = ScreenProperties.isDeviceHasSmallScreen() ? 4 : 8;

    #region nested classes

    /// <summary>
    /// Links a tab label to the method that fills the grid for that tab and to its tab button. The
    /// button is only assigned in CreateCategoryButtons.
    /// </summary>
    private class CategoryDesc
    {
        public string name;
        public Action showAction;
        public SmartPrefab<iGUISmartPrefab_TabButton> button;
    }

    #endregion

    #region public fields provided to be assigned in functional iGUI-YAML file

    [HideInInspector] public iGUIPanel inventoryPopup;
    [HideInInspector] public iGUIContainer buttonCrossWhiteObjectContainer;//for SmartPrefabPopups only
    [HideInInspector] public iGUIButton crossButton;//for SmartPrefabPopups only
    [HideInInspector] public iGUIContainer categoriesContainer;
    [HideInInspector] public iGUIPanel backgroundImage;
    [HideInInspector] public iGUIButton prevButton;
    [HideInInspector] public iGUIButton nextButton;
    [HideInInspector] public iGUIScrollView categorySV;
    /// <summary>
    /// Receives cells 0 to 3 of a page; containerRow2 receives cells 4 to 7, and only when the page
    /// size is 8.
    /// </summary>
    [HideInInspector] public iGUIContainer containerRow1;
    [HideInInspector] public iGUIContainer containerRow2;

    #endregion


    #region private fields

    private CategoryDesc m_tackleCategory;
    private CategoryDesc m_baitsAndLuresCategory;
    private CategoryDesc m_propertyCategory;
    private CategoryDesc m_consumablesCategory;
    private CategoryDesc m_fishCategory;
    private CategoryDesc m_lootCategory;
    private CategoryDesc m_recordsCategory;
    /// <summary>
    /// Array order sets the tab order, because each button's order is its index here.
    /// </summary>
    private CategoryDesc[] m_allCategories;
    /// <summary>
    /// Null until the first Show call. RefreshCurrentPage calls its showAction, so it must be set
    /// before a profile update arrives.
    /// </summary>
    private CategoryDesc m_selectedCategory;

    /// <summary>
    /// Can contain null entries, which the loot tab adds as padding; they are drawn as disabled
    /// cells.
    /// </summary>
    private IItemCellController[] m_items;
    /// <summary>
    /// Index in m_items of the first item on the shown page. Paging starts at 0, moves in steps of
    /// the page size and is clamped, so it stays at a page start.
    /// </summary>
    private int m_currentOffset;
    /// <summary>
    /// Created once, ITEMS_PER_PAGE long, and reused for every page and category.
    /// </summary>
    private SmartPrefab<iGUISmartPrefab_ItemObject>[] m_itemCells;

    #endregion

    /// <summary>Event is invoked when object required dismissing by some event(clicked cross button for example)</summary>
    public event Action<IDismissableDialog> Dismissed;

    #region private methods

    #region public methods

    public iGUIElement GetRootElement()
    {
        return inventoryPopup;
    }

    public void OnShow()
    {
        InitOnShow();
    }

    public void OnHide()
    {
        ResetOnHide();
    }

    #endregion

    /// <summary>
    /// Initializes the popup's fields.
    /// </summary>
    protected override void Init()
    {
        // Sets up handlers, then categories, then tab buttons. That order matters because
        // CreateCategoryButtons iterates m_allCategories. ShowTackle makes tackle the initial tab.
        crossButton.clickCallback += crossButton_Click;
        nextButton.clickCallback += nextButton_Click;
        prevButton.clickCallback += prevButton_Click;

        InitCategories();
        CreateCategoryButtons();
        ShowTackle();
    }

    private void InitOnShow()
    {
        // Paired with the unsubscribe in ResetOnHide. Every showing also resets the view to the
        // first tackle page.
        GameEventsManager.SharedInstance.UserProfileWasUpdated += HandleUserProfileUpdated;
        ShowTackle();
    }

    private void ResetOnHide()
    {
        GameEventsManager.SharedInstance.UserProfileWasUpdated -= HandleUserProfileUpdated;
    }

    private void OnDestroy()
    {
        // Unsubscribes here too, so a popup destroyed while shown stops receiving profile updates.
        ResetOnHide();
    }

    private void HandleUserProfileUpdated(UPProfile obj)
    {
        RefreshCurrentPage();
    }

    private void InitCategories()
    {
        m_tackleCategory = new CategoryDesc() {name = "Tackle", showAction = ShowTackle};
        m_baitsAndLuresCategory = new CategoryDesc() {name = "Baits&Lures", showAction = ShowBaitsAndLures};
        m_propertyCategory = new CategoryDesc() {name = "Property", showAction = ShowProperty};
        m_consumablesCategory = new CategoryDesc() {name = "Consumables", showAction = ShowConsumables};
        m_fishCategory = new CategoryDesc() {name = "Fish", showAction = ShowFish};
        m_lootCategory = new CategoryDesc() {name = "Loot", showAction = ShowLoot};
        m_recordsCategory = new CategoryDesc() {name = "Records", showAction = ShowRecords};

        m_allCategories = new[]
        {
            m_tackleCategory, m_baitsAndLuresCategory, m_propertyCategory, m_consumablesCategory, m_fishCategory,
            m_lootCategory, m_recordsCategory
        };
    }

    private void CreateCategoryButtons()
    {
        foreach (var category in m_allCategories)
        {
            // All buttons are created first. The second loop then sets their order, label, size
            // and click handler.
            category.button = SmartPrefab<iGUISmartPrefab_TabButton>.Create(categoriesContainer);
        }

        for (int i = 0; i < m_allCategories.Length; i++)
        {
            SmartPrefab<iGUISmartPrefab_TabButton> button = m_allCategories[i].button;
            // This local is new in each iteration, so each click lambda calls its own category's
            // showAction and not the last one's.
            CategoryDesc category = m_allCategories[i];
            button.GuiElement.order = i;
            button.Script.SetLabel(category.name);
            button.Script.AutoSize();
            button.Script.Clicked += (sender) =>
            {
                category.showAction();
            };
        }

        // Relayouts the tab container after the buttons were auto-sized.
        categoriesContainer.refreshRect();
    }

    /// <summary>
    /// Clears the highlight on the old tab and sets it on the new one. A null argument just clears
    /// the selection.
    /// </summary>
    private void SetSelectedCategory(CategoryDesc selectedCategory)
    {
        if (m_selectedCategory != null)
        {
            m_selectedCategory.button.Script.Selected = false;
        }
        m_selectedCategory = selectedCategory;
        if (m_selectedCategory != null)
        {
            m_selectedCategory.button.Script.Selected = true;
        }
    }

    public void ShowTackle()
    {
        SetSelectedCategory(m_tackleCategory);

        // The profile is fetched on each call, so the grid reflects the latest data, which
        // RefreshCurrentPage relies on.
        var userProfile = GameObjectGameSingleton<UserProfileManager>.GetInstance().GetProfile().Profile;

        var rodItems =
            userProfile.RodItems.Select(rod => CreateCellController(rod))
                       .ToArray();
        var reelAndLineItems =
            userProfile.ReelAndLineItems.Select(reel => CreateCellController(reel))
                       .ToArray();

        // Rods are listed first, then reels and lines.
        var tackleItems = rodItems.Concat(reelAndLineItems).ToArray();
        ShowItems(tackleItems);
    }

    public void ShowBaitsAndLures()
    {
        SetSelectedCategory(m_baitsAndLuresCategory);

        var userProfile = GameObjectGameSingleton<UserProfileManager>.GetInstance().GetProfile().Profile;
        var baitsItems =
            userProfile.BaitsItems.Select(bait => CreateCellController(bait))
                       .ToArray();
        var luresItems =
            userProfile.LureItems.Select(lure => CreateCellController(lure))
                       .ToArray();

        var baitsAndLures = baitsItems.Concat(luresItems).ToArray();
        ShowItems(baitsAndLures);
    }

    public void ShowProperty()
    {
        SetSelectedCategory(m_propertyCategory);

        var userProfile = GameObjectGameSingleton<UserProfileManager>.GetInstance().GetProfile().Profile;
        var transportItems =
            userProfile.TransportItems.Select(transport => CreateCellController(transport))
                       .ToArray();
        var supportItems =
            userProfile.SupportItems.Select(support => CreateCellController(support))
                       .ToArray();
        var clothesItems =
            userProfile.ClothItems.Select(clothesItem => CreateCellController(clothesItem))
                       .ToArray();

        // Order is transport, then support, then clothes.
        var stuffItems = transportItems.Concat(supportItems).Concat(clothesItems).ToArray();
        ShowItems(stuffItems);
    }

    public void ShowConsumables()
    {
        SetSelectedCategory(m_consumablesCategory);

        var userProfile = GameObjectGameSingleton<UserProfileManager>.GetInstance().GetProfile().Profile;

        var fishFinderItems =
            userProfile.FishFinderItems.Select(fishFinder => CreateCellController(fishFinder))
                       .ToArray();
        var fishFoodItems =
            userProfile.FishFoodItems.Select(fishFood => CreateCellController(fishFood))
                       .ToArray();
        var drinkItems =
            userProfile.DrinkItems.Select(drink => CreateCellController(drink))
                       .ToArray();
        var foodItems =
            userProfile.FoodItems.Select(food => CreateCellController(food))
                       .ToArray();
        var tournamentInvitationItems =
            userProfile.TournamentInvitationItems.Select(tournamentInvitation => CreateCellController(tournamentInvitation))
                       .ToArray();

        // Order is fish finders, fish food, food, drinks, then tournament invitations; food comes
        // before drinks here.
        var consumablesItems =
            fishFinderItems.Concat(fishFoodItems).Concat(foodItems).Concat(drinkItems).Concat(tournamentInvitationItems).ToArray();
        ShowItems(consumablesItems);
    }

    public void ShowFish()
    {
        SetSelectedCategory(m_fishCategory);

        var userProfile = GameObjectGameSingleton<UserProfileManager>.GetInstance().GetProfile().Profile;

        var fishSpecies =
            userProfile.Fishes.Objects.Select(specie => CreateCellController(specie))
                       .ToArray();
        var stockOfFishes =
            userProfile.LargeStockOfFishes.Objects.Select(stock => CreateCellController(stock))
                       .ToArray();

        // Individual fish come first, then large fish stocks.
        var fishItems = fishSpecies.Concat(stockOfFishes).ToArray();
        ShowItems(fishItems);
    }

    public void ShowLoot()
    {
        SetSelectedCategory(m_lootCategory);

        var userProfile = GameObjectGameSingleton<UserProfileManager>.GetInstance().GetProfile().Profile;
        // Groups owned loot by the collection each loot item belongs to. LINQ GroupBy yields
        // groups in the order their first element appears.
        var allCollections =
            userProfile.Loots.Objects.GroupBy(
                loot => GameObjectGameSingleton<UserProfileManager>.GetInstance().Inventory.GetCollectionOfLoot(loot.LootItem));

        var allItems = new System.Collections.Generic.List<IItemCellController>();
        int collectionCount = 0;
        foreach (var items in allCollections)
        {
            var collection = items.Key;
            // Colours alternate per collection: the first is Blue, the second Yellow, and so on.
            // This lets adjacent collections be told apart.
            var color = collectionCount % 2 == 0
                ? iGUISmartPrefab_ItemObject.BackColor.Blue
                : iGUISmartPrefab_ItemObject.BackColor.Yellow;
            // Walks the collection's full loot list, so every loot type is shown whether or not it
            // is owned.
            foreach (var itemType in collection.Loots)
            {
                var item = items.FirstOrDefault(x => x.LootItem == itemType);
                if (item == null)
                {
                    // Loot types the player doesn't own get a placeholder UPLoot with a count of
                    // 0.
                    item = new UPLoot(itemType);
                    item.Count = 0;
                }
                allItems.Add(CreateCellController(item, color));
            }

            //fill empty cells
            int cellsToFill = (ITEMS_PER_PAGE - collection.Loots.Length%ITEMS_PER_PAGE)%ITEMS_PER_PAGE;
            for (var i = 0; i < cellsToFill; ++i)
            {
                allItems.Add(null); //empty disabled cell
            }

            ++collectionCount;
        }

        ShowItems(allItems.ToArray());
    }

    public void ShowRecords()
    {
        SetSelectedCategory(m_recordsCategory);

        var userProfile = GameObjectGameSingleton<UserProfileManager>.GetInstance().GetProfile().Profile;

        // Sorted by MaxWeight from heaviest to lightest.
        var recordItems =
            userProfile.Stats.FishSpecies.Objects.OrderByDescending(x => x.MaxWeight)
                       .Select(fishStats => CreateCellController(fishStats))
                       .ToArray();

        ShowItems(recordItems);
    }

    private void InitItemObjects()
    {
        if (m_itemCells == null)
        {
            m_itemCells = new SmartPrefab<iGUISmartPrefab_ItemObject>[ITEMS_PER_PAGE];

            for (int i = 0; i < ITEMS_PER_PAGE; i++)
            {
                // With a page size of 4, iRow is always 0, so only containerRow1 is used. With 8,
                // cell 5 gives row 1 and position 1.
                int iRow = i / ITEMS_PER_ROW;
                int iCell = i % ITEMS_PER_ROW;

                iGUIContainer container;
                if (iRow == 0)
                {
                    container = containerRow1;
                }
                else
                {
                    container = containerRow2;
                }

                SmartPrefab<iGUISmartPrefab_ItemObject> item =
                    SmartPrefab<iGUISmartPrefab_ItemObject>.Create(container, "iGUISmartPrefab_ShopItemObject");
                item.GuiElement.order = iCell;
                // Cells start disabled, and ShowItemsWithOffset enables only the ones that get an
                // item.
                item.GuiElement.setEnabled(false);
                m_itemCells[i] = item;
            }
        }
    }

    private void ShowItems(IItemCellController[] items)
    {
        InitItemObjects();

        IxleNor.Debug.Assert(items != null, "items is null");
        m_items = items;
        // A new item list always opens on its first page.
        ShowItemsWithOffset(0);
    }

    private void ShowItemsWithOffset(int offset)
    {
        // The offset is clamped before it is stored, so prev/next can pass values outside the
        // list.
        offset = ClampOffset(offset);
        m_currentOffset = offset;
        UpdatePrevNextButtons();

        // Example: 11 items at offset 8 gives min(3, 8) = 3. Cells 0 to 2 are filled and cells 3
        // to 7 are disabled.
        int itemsOnCurrentPage = Math.Min(m_items.Length - m_currentOffset, ITEMS_PER_PAGE);

        for (int i = 0; i < ITEMS_PER_PAGE; i++)
        {
            if (i < itemsOnCurrentPage)
            {
                var itemCellController = m_items[offset + i];
                // Null padding entries keep their slot but show as disabled cells.
                if (itemCellController != null)
                {
                    itemCellController.SetupItemCell(m_itemCells[i]);
                    m_itemCells[i].GuiElement.setEnabled(true);
                }
                else
                {
                    m_itemCells[i].GuiElement.setEnabled(false);
                }
            }
            else
            {
                m_itemCells[i].GuiElement.setEnabled(false);
            }
        }
        containerRow1.refreshRect();
        // Row 2 holds cells only on larger screens, so it is relaid out only there.
        if (!ScreenProperties.isDeviceHasSmallScreen())
        {
            containerRow2.refreshRect();
        }
    }

    /// <summary>
    /// Prev is passive on the first page. Next is passive once the page reaches the end. Example:
    /// 11 items at offset 8 gives 8 &gt;= 3, so it is passive; 8 items at offset 0 gives 0 &gt;= 0,
    /// so it is passive too.
    /// </summary>
    private void UpdatePrevNextButtons()
    {
        //Enable and disable prev/next buttons
        if (m_currentOffset == 0)
        {
            prevButton.passive = true;
        }
        else
        {
            prevButton.passive = false;
        }
        
        if (m_currentOffset >= (m_items.Length - ITEMS_PER_PAGE))
        {
            nextButton.passive = true;
        }
        else
        {
            nextButton.passive = false;
        }
    }

    private void RefreshCurrentPage()
    {
        LOG.Debug("refreshing: " + m_currentOffset);
        // The offset is saved because showAction goes through ShowItems, which resets it to 0. It
        // is restored afterwards and clamped if the list shrank.
        int lastOffset = m_currentOffset;
        m_selectedCategory.showAction();
        ShowItemsWithOffset(lastOffset);
    }

    /// <summary>
    /// A negative offset becomes 0. An offset past the end becomes the start of the last page.
    /// Example with a page size of 8: 12 items and offset 16 gives 11 - 11 % 8 = 8. With an empty
    /// list, -1 - (-1 % 8) = -1 - (-1) = 0. An in-range offset is returned as it is.
    /// </summary>
    private int ClampOffset(int offset)
    {
        if (offset < 0)
            return 0;
        if (offset >= m_items.Length)
        {
            return m_items.Length - 1 - (m_items.Length - 1)%ITEMS_PER_PAGE;
        }

        return offset;
    }

    private void prevButton_Click(iGUIElement caller)
    {
        GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.ButtonClick);
        // From the first page this asks for -ITEMS_PER_PAGE, which ClampOffset turns back into 0.
        ShowItemsWithOffset(m_currentOffset - ITEMS_PER_PAGE);
    }

    private void nextButton_Click(iGUIElement caller)
    {
        GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.ButtonClick);
        // Past the end, ClampOffset keeps the view on the last page.
        ShowItemsWithOffset(m_currentOffset + ITEMS_PER_PAGE);
    }

    /// <summary>
    /// Each cell controller gets the same handlers. Manipulating an item opens a new action sheet
    /// that the controller fills, and the shortage events dismiss this popup.
    /// </summary>
    private void AddEventHandlersToCellController(IInventoryItemCellController inventoryItemCC)
    {
        inventoryItemCC.ManipulateClicked += () =>
        {
            var actionSheet = PopupBase.Create<iGUISmartPrefab_ActionSheet>();
            inventoryItemCC.SetupActionSheet(actionSheet);
        };

        inventoryItemCC.NotEnoughMoney += OnNotEnoughMoney;
        inventoryItemCC.NotEnoughCoins += OnNotEnoughCoins;
    }

    #region IItemCellController factory methods

    private IItemCellController CreateCellController(UPBaits item)
    {
        var cell = new BaitsInventoryCellController(item);

        AddEventHandlersToCellController(cell);

        return cell;
    }

    private IItemCellController CreateCellController(UPCloth item)
    {
        var cell = new ClothesInventoryCellController(item);

        AddEventHandlersToCellController(cell);

        return cell;
    }

    private IItemCellController CreateCellController(UPDrink item)
    {
        var cell = new DrinkInventoryCellController(item);

        AddEventHandlersToCellController(cell);

        return cell;
    }

    private IItemCellController CreateCellController(UPFishFinder item)
    {
        var cell = new FishFinderInventoryCellController(item);

        AddEventHandlersToCellController(cell);

        return cell;
    }

    private IItemCellController CreateCellController(UPFishFood item)
    {
        var cell = new FishFoodInventoryCellController(item);

        AddEventHandlersToCellController(cell);

        return cell;
    }

    private IItemCellController CreateCellController(UPFood item)
    {
        var cell = new FoodInventoryCellController(item);

        AddEventHandlersToCellController(cell);

        return cell;
    }

    private IItemCellController CreateCellController(UPLure item)
    {
        var cell = new LureInventoryCellController(item);

        AddEventHandlersToCellController(cell);

        return cell;
    }

    private IItemCellController CreateCellController(UPReelAndLine item)
    {
        var cell = new ReelAndLineInventoryCellController(item);

        AddEventHandlersToCellController(cell);

        return cell;
    }

    private IItemCellController CreateCellController(UPRod item)
    {
        var cell = new RodInventoryCellController(item);

        AddEventHandlersToCellController(cell);

        return cell;
    }

    private IItemCellController CreateCellController(UPSupport item)
    {
        var cell = new SupportInventoryCellController(item);

        AddEventHandlersToCellController(cell);

        return cell;
    }

    private IItemCellController CreateCellController(UPTournamentInvitation item)
    {
        var cell = new TournamentInvitationInventoryCellController(item);

        AddEventHandlersToCellController(cell);

        return cell;
    }

    private IItemCellController CreateCellController(UPTransport item)
    {
        var cell = new TransportInventoryCellController(item);

        AddEventHandlersToCellController(cell);

        return cell;
    }

    private IItemCellController CreateCellController(UPLoot item, iGUISmartPrefab_ItemObject.BackColor color)
    {
        // Loot is wrapped in a LootInventoryItem and takes the collection colour chosen in
        // ShowLoot.
        var cell = new LootInventoryCellController(new LootInventoryItem(item), color);

        AddEventHandlersToCellController(cell);

        return cell;
    }

    private IItemCellController CreateCellController(UPFish item)
    {
        var cell = new FishInventoryCellController(new FishInventoryItem(item));
        // Only logs the fish passed in when the cell's use action fires.
        cell.UseFishClicked += HandleResultUseFishClicked;

        AddEventHandlersToCellController(cell);

        return cell;
    }

    private void HandleResultUseFishClicked(UPFish obj)
    {
        LOG.Debug("HandleResultUseFishClicked: " + obj);
    }

    private IItemCellController CreateCellController(UPLargeStockOfFishes item)
    {
        var cell = new FishStockInventoryCellController(new FishStockInventoryItem(item));
        // Like the fish handler, this only logs the stock.
        cell.UseFishStockClicked += HandleResultUseFishStockClicked;

        AddEventHandlersToCellController(cell);

        return cell;
    }

    private void HandleResultUseFishStockClicked(UPLargeStockOfFishes obj)
    {
        LOG.Debug("HandleResultUseFishStockClicked:" + obj);
    }

    private IItemCellController CreateCellController(UPStatsFishSpecies item)
    {
        var cell = new FishRecordInventoryCellController(new FishRecordInventoryItem(item));

        AddEventHandlersToCellController(cell);

        return cell;
    }

    #endregion

    private void OnNotEnoughMoney()
    {
        // The popup is dismissed before the resource shortage is handed on to
        // ResourceSpendController.
        OnDismissed();
        GameObjectSceneSingleton<ResourceSpendController>.GetInstance().HandleNotEnoughMoney(false);
    }

    private void OnNotEnoughCoins()
    {
        OnDismissed();
        GameObjectSceneSingleton<ResourceSpendController>.GetInstance().HandleNotEnoughCoins(false);
    }

    private void OnDismissed()
    {
        // Returns without doing anything when no listener is attached. Otherwise it passes this
        // popup to the listeners, which handle the closing.
        if (Dismissed == null)
            return;
        Dismissed(this);
    }

    private void crossButton_Click(iGUIElement caller)
    {
        // The cross button plays the click sound and raises Dismissed. It does not hide anything
        // itself.
        GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.ButtonClick);
        OnDismissed();
    }

    #endregion
}
