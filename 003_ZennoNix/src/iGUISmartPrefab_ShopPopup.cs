/*
 * Runs a shop popup that lists purchasable items by category, in a fixed grid of reusable cells
 * with paging. Init builds one tab button per category and a pool of item cells, then selects the
 * first visible category. Most Show methods take catalog items, keep those available in the shop
 * that the current profile has unlock sponsors for, wrap each in a cell controller and pass the
 * array to ShowItems. Paging state is m_items plus m_currentOffset: ShowItemsWithOffset clamps the
 * offset, sets the prev/next buttons and binds the visible slice of controllers to the pooled
 * cells. Between OnShow and OnHide, profile updates re-render the current page, while building
 * purchases and the close button are reported through the BuildingSelected and Dismissed events.
 */
using iGUI;
using System;
using System.Collections.Generic;
using System.Linq;
using IxleNor;
using ZennoNix;
using ZennoNix.UserProfile;
using ZennoNix.Catalog;
using ZennoNix.ShopAndInventory;
using UnityEngine;
using Debug = IxleNor.Debug;

public class iGUISmartPrefab_ShopPopup : SmartObjectBase, IDialog, IDismissableDialog
{
    public enum Category
    {
        Buildings,
        Fish,
        Tackle,
        BaitsLures,
        Consumables,
        Property,
        Resources
    }

    /// <summary>
    /// Default set passed to SetVisibleCategories during Init, so every tab starts enabled; callers
    /// can pass a narrower array later.
    /// </summary>
    public static Category[] AllCategories = new[] {
		Category.Buildings,
        Category.Fish,
		Category.Tackle,
		Category.BaitsLures,
		Category.Consumables,
		Category.Property,
		Category.Resources
	};

    private const int ITEMS_PER_ROW = 4;
    /// <summary>
    /// Read once when the instance is constructed: 4 cells (one row of ITEMS_PER_ROW) on small
    /// screens, otherwise 8 (two rows), which also sets the paging step.
    /// </summary>
    private readonly int ITEMS_PER_PAGE = ScreenProperties.isDeviceHasSmallScreen() ? 4 : 8;

    [UnityEngine.HideInInspector]
    public iGUIPanel shopPopup;
    [UnityEngine.HideInInspector]
    public iGUIButton shopCrossButton;
    [UnityEngine.HideInInspector]
    public iGUIButton shopNextButton;
    [UnityEngine.HideInInspector]
    public iGUIButton shopNextPageButton;
    [UnityEngine.HideInInspector]
    public iGUIButton shopPrevButton;
    [UnityEngine.HideInInspector]
    public iGUIButton shopPrevPageButton;
    [UnityEngine.HideInInspector]
    public iGUIScrollView shopCategorySV;
    [UnityEngine.HideInInspector]
    public iGUIContainer shopCategoriesContainer;
    [UnityEngine.HideInInspector]
    public iGUIContainer containerRow1;
    [UnityEngine.HideInInspector]
    public iGUIContainer containerRow2;

    /// <summary>
    /// Per-tab state: label text, the Show method the tab runs when clicked, whether the tab is
    /// enabled, and the tab button created for it.
    /// </summary>
    private class CategoryDesc
    {
        public string name;
        public Action showAction;
        public bool visible = true;
        public SmartPrefab<iGUISmartPrefab_TabButton> button;
    }

    CategoryDesc m_buildingsCategory;
    CategoryDesc m_fishCategory;
    CategoryDesc m_tackleCategory;
    CategoryDesc m_baitsAndLuresCategory;
    CategoryDesc m_consumablesCategory;
    CategoryDesc m_propertyCategory;
    CategoryDesc m_resourcesCategory;

    /// <summary>
    /// Fixed tab order; index i becomes the button's layout order, and ShowFirstVisibleCategory
    /// scans it front to back.
    /// </summary>
    CategoryDesc[] m_allCategories;
    CategoryDesc m_selectedCategory;

    /// <summary>
    /// Controllers for the whole selected category, not just the current page; it is replaced on
    /// every category switch and stays null until the first Show method runs.
    /// </summary>
    IItemCellController[] m_items;
    /// <summary>
    /// Index into m_items of the item shown in the first cell.
    /// </summary>
    int m_currentOffset;
    /// <summary>
    /// Pool of ITEMS_PER_PAGE cells created once and rebound on every page change instead of being
    /// recreated.
    /// </summary>
    SmartPrefab<iGUISmartPrefab_ItemObject>[] m_itemCells;

    public event System.Action<Building> BuildingSelected;
    public event Action<IDismissableDialog> Dismissed;

    public iGUIElement GetRootElement()
    {
        return this.shopPopup;
    }

    public void OnShow() { InitOnShow(); }

    public void OnHide() { ResetOnHide(); }

    /// <summary>
    /// The order matters: category descriptors must exist before their buttons are created, and the
    /// cell pool must exist before SetVisibleCategories shows the first category's items.
    /// </summary>
    protected override void Init()
    {
        shopCrossButton.clickCallback += crossButton_Click;
        shopNextButton.clickCallback += shopNextButton_Click;
        shopPrevButton.clickCallback += shopPrevButton_Click;

        InitCategories();
        CreateCategoryButtons();
        CreateItemObjects();
        SetVisibleCategories(AllCategories);
    }

    private void InitOnShow()
    {
        // Subscribed only while the popup is shown, so hidden popups do not re-render on profile
        // changes.
        GameEventsManager.SharedInstance.UserProfileWasUpdated += HandleUserProfileUpdated;
    }

    private void ResetOnHide()
    {
        GameEventsManager.SharedInstance.UserProfileWasUpdated -= HandleUserProfileUpdated;
    }

    void OnDestroy()
    {
        // Also unsubscribes here so the shared event manager keeps no handler for a destroyed
        // popup if OnHide never ran.
        ResetOnHide();
    }

    private void HandleUserProfileUpdated(UPProfile obj)
    {
        // Re-renders the same page from the stored controllers; the category query is not run
        // again, so the item list itself is not re-filtered.
        RefreshCurrentPage();
    }

    private static bool ContainsCategory(Category[] categories, Category categoryToFind)
    {
        int index = Array.FindIndex(categories, x => x == categoryToFind);
        return index != -1;
    }

    private void InitCategories()
    {
        // The name is the tab label shown to the user; showAction is the method run when the tab
        // is clicked.
        m_buildingsCategory = new CategoryDesc() { name = "Buildings", showAction = ShowBuildings };
        m_fishCategory = new CategoryDesc() { name = "Fish", showAction = ShowFish };
        m_tackleCategory = new CategoryDesc() { name = "Tackle", showAction = ShowTackle };
        m_baitsAndLuresCategory = new CategoryDesc() { name = "Baits&Lures", showAction = ShowBaitsAndLures };
        m_consumablesCategory = new CategoryDesc() { name = "Consumables", showAction = ShowConsumables };
        m_propertyCategory = new CategoryDesc() { name = "Property", showAction = ShowProperty };
        m_resourcesCategory = new CategoryDesc() { name = "Resources", showAction = ShowResources };

        m_allCategories = new[] { m_buildingsCategory, m_fishCategory, m_tackleCategory, m_baitsAndLuresCategory, m_consumablesCategory, m_propertyCategory, m_resourcesCategory };
    }

    private void CreateCategoryButtons()
    {
        // All buttons are created first, and only then are order, label, size and click handlers
        // set.
        for (var i = 0; i < m_allCategories.Length; i++)
        {
            var category = m_allCategories[i];
            category.button = SmartPrefab<iGUISmartPrefab_TabButton>.Create(shopCategoriesContainer);
        }

        for (var i = 0; i < m_allCategories.Length; i++)
        {
            // Declared inside the loop body, so each click lambda captures its own category rather
            // than a shared loop variable.
            var category = m_allCategories[i];
            category.button.GuiElement.order = i;
            category.button.Script.SetLabel(category.name);
            category.button.Script.AutoSize();
            category.button.Script.Clicked += (SmartObjectBase a) =>
            {
                category.showAction();
            };
        }

        shopCategoriesContainer.refreshRect();
    }

    private void UpdateCategoryButtons()
    {
        for (var i = 0; i < m_allCategories.Length; i++)
        {
            var category = m_allCategories[i];
            // Categories marked invisible keep their button, but it is disabled rather than
            // removed.
            category.button.GuiElement.setEnabled(category.visible);
        }

        shopCategoriesContainer.refreshRect();
    }

    /// <summary>
    /// Each flag is set from membership in the array, and duplicates in the array have no effect.
    /// For example, passing {Fish, Tackle} enables only those two tabs; if Buildings was selected,
    /// the selection moves to Fish, the first visible tab in m_allCategories order.
    /// </summary>
    public void SetVisibleCategories(Category[] visibleCategories)
    {
        m_buildingsCategory.visible = ContainsCategory(visibleCategories, Category.Buildings);
        m_fishCategory.visible = ContainsCategory(visibleCategories, Category.Fish);
        m_tackleCategory.visible = ContainsCategory(visibleCategories, Category.Tackle);
        m_baitsAndLuresCategory.visible = ContainsCategory(visibleCategories, Category.BaitsLures);
        m_consumablesCategory.visible = ContainsCategory(visibleCategories, Category.Consumables);
        m_propertyCategory.visible = ContainsCategory(visibleCategories, Category.Property);
        m_resourcesCategory.visible = ContainsCategory(visibleCategories, Category.Resources);

        UpdateCategoryButtons();

        if (m_selectedCategory == null || !m_selectedCategory.visible)
        {
            ShowFirstVisibleCategory();
        }
        else
        {
            // Optimalization: re-show items only when selected category is changed
            RefreshCurrentPage();
        }
    }

    /// <summary>
    /// Runs the category's own Show method, so selection, tab highlight and item list all change
    /// together; the assert states that at least one category must be visible.
    /// </summary>
    public void ShowFirstVisibleCategory()
    {
        var firstVisibleCategory = m_allCategories.FirstOrDefault(x => x.visible);
        Debug.Assert(firstVisibleCategory != null, "Shop must contain at least 1 visible category");
        firstVisibleCategory.showAction();
    }

    /// <summary>
    /// Clears the highlight of the previous tab before highlighting the new one, so at most one tab
    /// appears selected.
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

    public void ShowBuildings()
    {
        SetSelectedCategory(m_buildingsCategory);
        var allBuildings = CatalogManager.Shared.BuildingManager.GetAllBuildings();
        // Buildings are filtered only by unlock sponsors; there is no AvailableInShop check here,
        // unlike the other catalog categories.
        var itemCellControllers = allBuildings
            .Where(building => HasSponsorsForSmth(building.UnlockConditionVariants))
            .Select(building => CreateCellController(building))
            .ToArray();

        ShowItems(itemCellControllers);
    }

    public void ShowFish()
    {
        SetSelectedCategory(m_fishCategory);
        var allFish = CatalogManager.Shared.FishSpeciesManager.GetAllFishSpecies();
        var itemCellControllers = allFish
            .Where(specie => specie.XmlModel.AvailableInShop && HasSponsorsForSmth(specie.UnlockConditionVariants))
            .Select(specie => CreateCellController(specie))
            .ToArray();

        ShowItems(itemCellControllers);
    }

    public void ShowTackle()
    {
        SetSelectedCategory(m_tackleCategory);
        Rod[] allRods = CatalogManager.Shared.InventoryManager.GetAllRods();
        ReelAndLine[] allReels = CatalogManager.Shared.InventoryManager.GetAllReelsAndLines();

        var rodItemsCellControllers = allRods
            .Where(rod => rod.AvailableInShop && HasSponsorsForSmth(rod.UnlockConditionVariants))
            .Select(rod => CreateCellController(rod))
            .ToArray();

        var reelItemsCellControllers = allReels
            .Where(reel => reel.AvailableInShop && HasSponsorsForSmth(reel.UnlockConditionVariants))
            .Select(reel => CreateCellController(reel))
            .ToArray();

        // Rods and reels are merged and sorted by a numeric key from GetOrderNumberForTackle;
        // OrderBy is stable, so items with equal keys keep the rods-then-reels order of the
        // concatenation.
        var itemCellControllers = rodItemsCellControllers.Concat(reelItemsCellControllers)
            .OrderBy((itemCC => GetOrderNumberForTackle(itemCC)))
            .ToArray();

        ShowItems(itemCellControllers);
    }

    public void ShowBaitsAndLures()
    {
        SetSelectedCategory(m_baitsAndLuresCategory);
        var allBaits = CatalogManager.Shared.InventoryManager.GetAllBaits();
        var allLures = CatalogManager.Shared.InventoryManager.GetAllLures();

        var baitItemsCellControllers = allBaits
            .Where(bait => bait.AvailableInShop && HasSponsorsForSmth(bait.UnlockConditionVariants))
            .Select(bait => CreateCellController(bait))
            .ToArray();

        var lureItemsCellControllers = allLures
            .Where(lure => lure.AvailableInShop && HasSponsorsForSmth(lure.UnlockConditionVariants))
            .Select(lure => CreateCellController(lure))
            .ToArray();

        // Bait sorts before lure at the same required level; see GetOrderNumberForBaitsAndLures.
        var itemCellControllers = baitItemsCellControllers.Concat(lureItemsCellControllers)
            .OrderBy((itemCC => GetOrderNumberForBaitsAndLures(itemCC)))
            .ToArray();

        ShowItems(itemCellControllers);
    }

    public void ShowConsumables()
    {
        SetSelectedCategory(m_consumablesCategory);
        var allFishFinders = CatalogManager.Shared.InventoryManager.GetAllFishFinders();
        var allFishFoods = CatalogManager.Shared.InventoryManager.GetAllFishFoods();
        var allDrinks = CatalogManager.Shared.InventoryManager.GetAllDrinks();
        var allFoods = CatalogManager.Shared.InventoryManager.GetAllFoods();

        var fishFinderItemCellControllers = allFishFinders
            .Where(fishFinder => fishFinder.AvailableInShop && HasSponsorsForSmth(fishFinder.UnlockConditionVariants))
            .Select(fishFinder => CreateCellController(fishFinder))
            .ToArray();

        var fishFoodItemCellControllers = allFishFoods
            .Where(fishFood => fishFood.AvailableInShop && HasSponsorsForSmth(fishFood.UnlockConditionVariants))
            .Select(fishFood => CreateCellController(fishFood))
            .ToArray();

        var drinkItemCellControllers = allDrinks
            .Where(drink => drink.AvailableInShop && HasSponsorsForSmth(drink.UnlockConditionVariants))
            .Select(drink => CreateCellController(drink))
            .ToArray();

        var foodItemCellControllers = allFoods
            .Where(food => food.AvailableInShop && HasSponsorsForSmth(food.UnlockConditionVariants))
            .Select(food => CreateCellController(food))
            .ToArray();

        // Consumables are not sorted: the result is foods, then drinks, then fish foods, then fish
        // finders, each group in catalog order.
        var itemCellControllers = foodItemCellControllers
            .Concat(drinkItemCellControllers)
            .Concat(fishFoodItemCellControllers)
            .Concat(fishFinderItemCellControllers)
            .ToArray();

        ShowItems(itemCellControllers);
    }

    public void ShowProperty()
    {
        SetSelectedCategory(m_propertyCategory);
        var allTransports = CatalogManager.Shared.InventoryManager.GetAllTransports();
        var allClothes = CatalogManager.Shared.InventoryManager.GetAllClothes();
        var allSupports = CatalogManager.Shared.InventoryManager.GetAllSupports();

        var transportItemCellControllers = allTransports
            .Where(transport => transport.AvailableInShop && HasSponsorsForSmth(transport.UnlockConditionVariants))
            .Select(transport => CreateCellController(transport))
            .ToArray();

        var supportItemCellControllers = allSupports
            .Where(support => support.AvailableInShop && HasSponsorsForSmth(support.UnlockConditionVariants))
            .Select(support => CreateCellController(support))
            .ToArray();

        var clothesItemCellControllers = allClothes
            .Where(clothes => clothes.AvailableInShop && HasSponsorsForSmth(clothes.UnlockConditionVariants))
            .Select(clothes => CreateCellController(clothes))
            .ToArray();

        // Grouped clothes, supports, then transports, with no sorting inside a group.
        var itemCellControllers = clothesItemCellControllers
            .Concat(supportItemCellControllers)
            .Concat(transportItemCellControllers)
            .ToArray();

        ShowItems(itemCellControllers);
    }

    /// <summary>
    /// Resource packs are built here in code instead of read from the catalog, and no availability
    /// or sponsor filter applies to them.
    /// </summary>
    public void ShowResources()
    {
        SetSelectedCategory(m_resourcesCategory);
        List<IItemCellController> itemsList = new List<IItemCellController>();
        itemsList.Add(CreateCellController(new CoinsPack(10000, 25, Currency.Money)));
        itemsList.Add(CreateCellController(new CoinsPack(25000, 50, Currency.Money)));
        itemsList.Add(CreateCellController(new CoinsPack(70000, 100, Currency.Money)));
        itemsList.Add(CreateCellController(new ReputationPack(50, 100, Currency.Money)));
        itemsList.Add(CreateCellController(new ReputationPack(150, 200, Currency.Money)));
        itemsList.Add(CreateCellController(new ReputationPack(500, 500, Currency.Money)));

        // Development builds add four extra packs with a zero second argument in Currency.Coins,
        // appended after the six regular packs.
        if (UnityEngine.Debug.isDebugBuild)
        {
            itemsList.Add(CreateCellController(new CoinsPack(400000, 0, Currency.Coins)));
            itemsList.Add(CreateCellController(new ReputationPack(10, 0, Currency.Coins)));
            itemsList.Add(CreateCellController(new MoneyPack(100, 0, Currency.Coins)));
            itemsList.Add(CreateCellController(new ExperiencePack(10000, 0, Currency.Coins)));
        }

        ShowItems(itemsList.ToArray());
    }

    /// <summary>
    /// Reads only the first unlock condition variant and returns the Value of the first Level
    /// condition in it, or 0 when that variant has no level condition.
    /// </summary>
    int GetRequiredLevelForItem(BaseInventoryItem item)
    {
        Debug.Assert(item.UnlockConditionVariants.ConditionVariants.Length == 1, "Currently can handle only 1 unlock condition variant");

        var levelCondition = item.UnlockConditionVariants.ConditionVariants[0].Conditions.OfType<ZennoNix.Catalog.Level>().FirstOrDefault();
        if (levelCondition != null)
        {
            return levelCondition.Value;
        }

        return 0;
    }

    /// <summary>
    /// The key is the truncated product of power or line strength and 1000, plus 10 per required
    /// level, plus 1 for rods or 2 for reels. For example, a rod with power 2.5 at level 3 gives
    /// 2500 + 30 + 1 = 2531, and a reel with line strength 2.5 at level 3 gives 2532. Power or
    /// strength dominates only while level*10+2 stays below the 1000 step.
    /// </summary>
    private int GetOrderNumberForTackle(IItemCellController controller)
    {
        object item = controller.GetData();
        Debug.Assert(item is Rod || item is ReelAndLine, "Invalid item type", "item:{0}", item);
        int orderNumberTemp = 0;

        if (item is Rod)
        {
            Rod rodTemp = item as Rod;
            orderNumberTemp = (int)(rodTemp.XmlModel.Power * 1000) + GetRequiredLevelForItem(rodTemp) * 10 + 1;
        }

        if (item is ReelAndLine)
        {
            ReelAndLine reelTemp = item as ReelAndLine;
            orderNumberTemp = (int)(reelTemp.XmlModel.LineStrength * 1000) + GetRequiredLevelForItem(reelTemp) * 10 + 2;
        }

        return orderNumberTemp;
    }

    /// <summary>
    /// Key is level*10 plus 1 for baits or 2 for lures, so a level 5 bait (51) sorts just before a
    /// level 5 lure (52) and before anything at level 6 (61, 62).
    /// </summary>
    private int GetOrderNumberForBaitsAndLures(IItemCellController controller)
    {
        object item = controller.GetData();
        Debug.Assert(item is Baits || item is Lure, "Invalid item type", "item:{0}", item);
        int orderNumberTemp = 0;

        if (item is Baits)
        {
            Baits baitsTemp = item as Baits;
            orderNumberTemp = GetRequiredLevelForItem(baitsTemp) * 10 + 1;
        }

        if (item is Lure)
        {
            Lure lureTemp = item as Lure;
            orderNumberTemp = GetRequiredLevelForItem(lureTemp) * 10 + 2;
        }

        return orderNumberTemp;
    }

    /// <summary>
    /// Checks the unlock variants against the profile currently held by the UserProfileManager
    /// singleton, so results depend on the profile at the moment a category is shown.
    /// </summary>
    private static bool HasSponsorsForSmth(UnlockConditionVariants unlockConditionVariants)
    {
        return UnlockedItemsSearcher.IsProfileHasSponsorsForUnlockConditionVariants(
            GameObjectGameSingleton<UserProfileManager>.GetInstance().GetProfile().Profile,
            unlockConditionVariants);
    }

    /// <summary>
    /// The null guard makes this build the pool only once. Cell i goes to row i / 4 and column i %
    /// 4: with 8 cells, 0-3 go to containerRow1 and 4-7 to containerRow2; with 4 cells all land in
    /// containerRow1. Cells start disabled until a page binds them.
    /// </summary>
    private void CreateItemObjects()
    {
        if (m_itemCells == null)
        {
            m_itemCells = new SmartPrefab<iGUISmartPrefab_ItemObject>[ITEMS_PER_PAGE];
            for (int i = 0; i < ITEMS_PER_PAGE; ++i)
            {
                int row = i / ITEMS_PER_ROW;
                int col = i % ITEMS_PER_ROW;

                iGUIContainer container;
                // Any row index other than 0 is placed in containerRow2; with at most 8 cells the
                // only such row is 1.
                if (row == 0)
                {
                    container = containerRow1;
                }
                else
                {
                    container = containerRow2;
                }

                var itemCell = SmartPrefab<iGUISmartPrefab_ItemObject>.Create(container, "iGUISmartPrefab_ShopItemObject");

                // Layout order inside a row is the column, so cells appear left to right by index.
                itemCell.GuiElement.order = col;
                itemCell.GuiElement.setEnabled(false);

                m_itemCells[i] = itemCell;
            }
        }
    }

    /// <summary>
    /// Every category switch returns to the first page.
    /// </summary>
    void ShowItems(IItemCellController[] items)
    {
        Debug.Assert(items != null, "items is null");

        m_items = items;

        ShowItemsWithOffset(0);
    }

    void ShowItemsWithOffset(int offset)
    {
        offset = ClampOffset(offset);

        m_currentOffset = offset;

        UpdatePrevNextButtons();

        // Example: 11 items, 8 per page, offset 8 gives min(3, 8) = 3, so cells 0-2 are bound to
        // items 8-10 and cells 3-7 are disabled. With an empty list the count is 0 and every cell
        // is disabled.
        int itemsInPage = Math.Min(m_items.Length - m_currentOffset, ITEMS_PER_PAGE);
        for (int i = 0; i < ITEMS_PER_PAGE; ++i)
        {
            if (i < itemsInPage)
            {
                IItemCellController cellController = m_items[offset + i];

                // The controller fills the shared cell for its item; the same cell object serves
                // other items on other pages.
                cellController.SetupItemCell(m_itemCells[i]);
                m_itemCells[i].GuiElement.setEnabled(true);
            }
            else
            {
                m_itemCells[i].GuiElement.setEnabled(false);
            }
        }

        containerRow1.refreshRect();
        // On small screens no cells are placed in containerRow2, so only the first row needs a
        // layout refresh.
        if (!ScreenProperties.isDeviceHasSmallScreen())
        {
            containerRow2.refreshRect();
        }
    }

    /// <summary>
    /// Prev is passive on the first page. Next is passive once the offset reaches the last full or
    /// partial page: with 11 items and 8 per page, offset 0 leaves next active because 0 &lt; 3,
    /// while offset 8 makes it passive. With exactly 8 items, or none, both buttons are passive at
    /// offset 0.
    /// </summary>
    void UpdatePrevNextButtons()
    {
        if (m_currentOffset == 0)
        {
            shopPrevButton.passive = true;
        }
        else
        {
            shopPrevButton.passive = false;
        }

        if (m_currentOffset >= m_items.Length - ITEMS_PER_PAGE)
        {
            shopNextButton.passive = true;
        }
        else
        {
            shopNextButton.passive = false;
        }
    }

    void RefreshCurrentPage()
    {
        ShowItemsWithOffset(m_currentOffset);
    }

    /// <summary>
    /// Negative offsets become 0, and offsets past the end snap to the start of the last page. With
    /// 11 items and 8 per page, 10 - 10 % 8 = 8. For an empty list, -1 - (-1 % 8) = 0 because C#
    /// keeps the sign of the dividend. In-range offsets are returned unchanged, even when they are
    /// not page-aligned.
    /// </summary>
    int ClampOffset(int offset)
    {
        if (offset < 0)
        {
            return 0;
        }

        if (offset >= m_items.Length)
        {
            return m_items.Length - 1 - (m_items.Length - 1) % ITEMS_PER_PAGE;
        }

        return offset;
    }

    void shopPrevButton_Click(iGUIElement caller)
    {
        GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.ButtonClick);
        // Steps back one page with a floor of 0; ShowItemsWithOffset clamps again and updates the
        // buttons.
        m_currentOffset -= ITEMS_PER_PAGE;
        if (m_currentOffset < 0)
        {
            m_currentOffset = 0;
        }

        ShowItemsWithOffset(m_currentOffset);
    }

    void shopNextButton_Click(iGUIElement caller)
    {
        GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.ButtonClick);
        // Steps forward one page; going past the end snaps to the start of the last page, using
        // the same formula as ClampOffset.
        m_currentOffset += ITEMS_PER_PAGE;
        if (m_currentOffset >= m_items.Length)
        {
            m_currentOffset = m_items.Length - 1 - (m_items.Length - 1) % ITEMS_PER_PAGE;
        }

        ShowItemsWithOffset(m_currentOffset);
    }

    #region Item Cells Controllers ------------------------------------------------------------

    /// <summary>
    /// Every controller type built below gets these two handlers, so insufficient funds are
    /// reported the same way from any category.
    /// </summary>
    void AddEventHandlersToCellController(IShopItemCellController itemCC)
    {
        itemCC.NotEnoughMoney += OnNotEnoughMoney;
        itemCC.NotEnoughCoins += OnNotEnoughCoins;
    }

    /// <summary>
    /// Overloads are chosen by the item's static type in each Show method; only buildings get an
    /// extra purchase handler, because buying a building is passed out through BuildingSelected
    /// instead of being completed here.
    /// </summary>
    IItemCellController CreateCellController(Building item)
    {
        var cc = new BuildingShopCellController(item);
        cc.BuyBuildingClicked += HandleBuildingBuyClicked;

        AddEventHandlersToCellController(cc);
        return cc;
    }

    void HandleBuildingBuyClicked(Building building)
    {
        if (BuildingSelected != null)
        {
            BuildingSelected.Invoke(building);
        }
    }

    IItemCellController CreateCellController(FishSpecies item)
    {
        var cc = new FishStockShopCellController(item);
        AddEventHandlersToCellController(cc);
        return cc;
    }

    IItemCellController CreateCellController(Rod item)
    {
        var cc = new RodShopCellController(item);
        AddEventHandlersToCellController(cc);
        return cc;
    }

    IItemCellController CreateCellController(ReelAndLine item)
    {
        var cc = new ReelAndLineShopCellController(item);
        AddEventHandlersToCellController(cc);
        return cc;
    }

    IItemCellController CreateCellController(Lure item)
    {
        var cc = new LureShopCellController(item);
        AddEventHandlersToCellController(cc);
        return cc;
    }

    IItemCellController CreateCellController(Baits item)
    {
        var cc = new BaitsShopCellController(item);
        AddEventHandlersToCellController(cc);
        return cc;
    }

    IItemCellController CreateCellController(FishFinder item)
    {
        var cc = new FishFinderShopCellController(item);
        AddEventHandlersToCellController(cc);
        return cc;
    }

    IItemCellController CreateCellController(FishFood item)
    {
        var cc = new FishFoodShopCellController(item);
        AddEventHandlersToCellController(cc);
        return cc;
    }

    IItemCellController CreateCellController(Food item)
    {
        var cc = new FoodShopCellController(item);
        AddEventHandlersToCellController(cc);
        return cc;
    }

    IItemCellController CreateCellController(Drink item)
    {
        var cc = new DrinkShopCellController(item);
        AddEventHandlersToCellController(cc);
        return cc;
    }

    IItemCellController CreateCellController(Transport item)
    {
        var cc = new TransportShopCellController(item);
        AddEventHandlersToCellController(cc);
        return cc;
    }

    IItemCellController CreateCellController(Support item)
    {
        var cc = new SupportShopCellController(item);
        AddEventHandlersToCellController(cc);
        return cc;
    }

    IItemCellController CreateCellController(Cloth item)
    {
        var cc = new ClothesShopCellController(item);
        AddEventHandlersToCellController(cc);
        return cc;
    }

    /// <summary>
    /// All four resource pack overloads share ResourcePackShopCellController; they differ only in
    /// the pack type passed in.
    /// </summary>
    IItemCellController CreateCellController(CoinsPack item)
    {
        var cc = new ResourcePackShopCellController(item);
        AddEventHandlersToCellController(cc);
        return cc;
    }

    IItemCellController CreateCellController(ReputationPack item)
    {
        var cc = new ResourcePackShopCellController(item);
        AddEventHandlersToCellController(cc);
        return cc;
    }

    IItemCellController CreateCellController(MoneyPack item)
    {
        var cc = new ResourcePackShopCellController(item);
        AddEventHandlersToCellController(cc);
        return cc;
    }

    IItemCellController CreateCellController(ExperiencePack item)
    {
        var cc = new ResourcePackShopCellController(item);
        AddEventHandlersToCellController(cc);
        return cc;
    }

    #endregion ------------------------------------------------------------

    /// <summary>
    /// Closing only raises Dismissed through Dismiss; hiding the popup is left to whoever handles
    /// that event.
    /// </summary>
    void crossButton_Click(iGUIElement caller)
    {
        GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.ButtonClick);

        Dismiss();
    }

    void OnNotEnoughMoney()
    {
        // Passes false to the shared ResourceSpendController, the same argument used for the coin
        // case below.
        GameObjectSceneSingleton<ResourceSpendController>.GetInstance().HandleNotEnoughMoney(false);
    }

    void OnNotEnoughCoins()
    {
        GameObjectSceneSingleton<ResourceSpendController>.GetInstance().HandleNotEnoughCoins(false);
    }

    /// <summary>
    /// Passes this popup as the IDismissableDialog, so one handler can serve several dialogs.
    /// </summary>
    protected void OnDismiss()
    {
        if (Dismissed != null)
        {
            Dismissed.Invoke(this);
        }
    }

    public void Dismiss()
    {
        OnDismiss();
    }
}
