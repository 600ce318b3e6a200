/*
 * Builds the controllers that fill inventory, loot and shop item cells and the action sheets
 * opened from them. Each controller keeps one data object and an IItemCellDataProvider.
 * SetupItemCell draws the cell: name, params, image, background, icon and main button. It also
 * stores the cell, so SetupItemCell must run before SetupDetailsSheet or SetupActionSheet, which
 * both read that cell to place their popup. Sheet buttons dismiss the popup and then call virtual
 * actions such as Equip, Sell or Use, which subclasses override per item kind. Inventory and
 * purchase changes go through the UserProfileManager singleton, and sounds go through
 * AudioManager.
 */
using System;
using System.Linq;

using iGUI;
using IxleNor;
using ZennoNix;
using ZennoNix.UserProfile;
using ZennoNix.Catalog.XMLModel;
using ZennoNix.Catalog;
using ZennoNix.ShopAndInventory;

namespace ZennoNix.ShopAndInventory
{
    /// <summary>
    /// Generic controller for an owned profile item. Subclasses mostly just pick a data provider
    /// and override Use, CanUse or IsUnequipAllowed. Equip, fix and sell logic is shared here, so a
    /// change in this class reaches every derived inventory controller at once.
    /// </summary>
    public class BaseInventoryItemCellController<T> : IItemCellController, IInventoryItemCellController
        where T : UPBaseItem
    {
        /// <summary>
        /// Assigned only in SetupItemCell and read by both sheet methods for positioning. It is
        /// null until SetupItemCell has run on this controller.
        /// </summary>
        protected iGUI.SmartPrefab<iGUISmartPrefab_ItemObject> m_itemCell;
        protected T m_data;
        protected IItemCellDataProvider m_dataProvider;

        /// <summary>
        /// ManipulateClicked is raised through OnManipulateClicked, which is given as the cell's
        /// main button callback. The two money events are raised through callbacks passed to the
        /// helper that adds a get-more-money-or-coins button to an unaffordable fix sheet.
        /// </summary>
        public event Action ManipulateClicked;
        public event Action NotEnoughMoney;
        public event Action NotEnoughCoins;

        public BaseInventoryItemCellController(T item, IItemCellDataProvider dataProvider)
        {
            m_data = item;
            m_dataProvider = dataProvider;
        }

        #region IItemCellController Members
        /// <summary>
        /// Returns the item untyped, for callers that only hold the IItemCellController interface.
        /// </summary>
        public object GetData()
        {
            return m_data;
        }

        /// <summary>
        /// Sets every visual part from this item each time it runs: name, params, image,
        /// background, icon, button and click action. A cell reused for another item therefore
        /// keeps nothing from the one before.
        /// </summary>
        public void SetupItemCell(iGUI.SmartPrefab<iGUISmartPrefab_ItemObject> itemCell)
        {
            m_itemCell = itemCell;
            itemCell.Script.SetItemName(m_dataProvider.GetName());
            itemCell.Script.SetItemParams(m_dataProvider.GetParams());

            // Prefers the asset image and falls back to the provider's texture only when no asset
            // comes back.
            Asset image = m_dataProvider.GetImageAsset();
            if (image != null)
                itemCell.Script.SetItemImage(image);
            else
                itemCell.Script.SetItemImage(m_dataProvider.GetImageTexture());

            // Equipped items get a yellow background. All others, including items that cannot be
            // equipped at all, get green.
            IUPEquippableItem equippableItem = m_data as IUPEquippableItem;
            bool itemEquipped = false;
            if (equippableItem != null && UserProfileManager.GetInstance().Inventory.IsItemEquipped(equippableItem))
                itemEquipped = true;

            if (itemEquipped == true)
                itemCell.Script.SetBackColor(iGUISmartPrefab_ItemObject.BackColor.Yellow);
            else
                itemCell.Script.SetBackColor(iGUISmartPrefab_ItemObject.BackColor.Green);

            // -1 means "not countable" and later selects the button label. Any real Amount, even
            // 0, counts as countable, since only -1 is treated as missing.
            IUPCountableItem countable = m_data as IUPCountableItem;
            int amount = -1;
            if (countable != null)
                amount = countable.Amount;

            IUPChargableItem chargable = m_data as IUPChargableItem;
            int charge = -1;
            if (chargable != null)
            {
                // The multiplication uses float maths, so the ratio is not cut off by integer
                // division. Charge 37 of MaxCharge 50 gives 74.0, shown as 74%. Charge 1 of 3
                // gives 33.33, which rounds up to 34, so any positive charge shows at least 1%.
                // Charge 55 of 50 gives 110, which the next line caps at 100.
                int chargeValue = UnityEngine.Mathf.CeilToInt(100f * chargable.Charge / chargable.ChargableType.MaxCharge);
                charge = UnityEngine.Mathf.Min(chargeValue, 100); // Round to the maximum possible value
            }

            IUPBrokenableItem brokenableItem = m_data as IUPBrokenableItem;
            bool isBroken = false;
            if (brokenableItem != null && brokenableItem.Broken)
                isBroken = true;

            // A broken item shows the broken icon and a red button labelled broken, with no count
            // or charge. That button still raises ManipulateClicked, just like the blue one.
            if (isBroken == true)
            {
                itemCell.Script.SetIcon(iGUISmartPrefab_ItemObject.ItemIcon.Broken);
                string button = Localization.Translate("IDS_BUTTON_BROKEN");
                itemCell.Script.SetButton(iGUISmartPrefab_ItemObject.ButtonColor.Red, button, OnManipulateClicked);
            } 
            else 
            {
                if (m_dataProvider.DisplayCaviar() == true)
                    itemCell.Script.SetIcon(iGUISmartPrefab_ItemObject.ItemIcon.Roe);
                else
                    itemCell.Script.SetIcon(iGUISmartPrefab_ItemObject.ItemIcon.None);

                // Amount is checked before charge, so an item that is both countable and
                // chargeable shows its count. For example, amount 3 gives the countable label
                // built with 3.
                string button;
                if (amount != -1)
                    button = Localization.Translate("IDS_BUTTON_USE_COUNTABLE", amount);
                else if (charge != -1)
                    button = Localization.Translate("IDS_BUTTON_USE_CHARGEABLE", charge);
                else
                    button = Localization.Translate("IDS_BUTTON_USE");
                itemCell.Script.SetButton(iGUISmartPrefab_ItemObject.ButtonColor.Blue, button, OnManipulateClicked);
            }

            if (HasActions() == false)
                itemCell.Script.SetNoButton();

            // Tapping the item picture, not its button, opens the details sheet.
            itemCell.Script.SetItemClickAction(ShowDetails);
        }

        /// <summary>
        /// Fills the sheet with the provider's details and shows it against the item button's
        /// absolute rect, taken from the cell stored by SetupItemCell.
        /// </summary>
        public virtual void SetupDetailsSheet(iGUI.SmartPrefab<iGUISmartPrefab_ActionSheet> actionSheet)
        {
            ShopAndInventoryHelper.FillActionSheetWithDetailsAndShow(actionSheet.Script, m_dataProvider.GetDetails(), m_itemCell.Script.GetItemButtonAbsoluteRect());
        }

        private bool HasActions()
        {
            return true;
        }

        /// <summary>
        /// Non-equippable items throw here. The assert states the expected precondition that the
        /// item is not yet equipped when this is called.
        /// </summary>
        protected virtual void Equip()
        {
            if (m_data is IUPEquippableItem)
            {
                Debug.Assert(m_data is IUPEquippableItem &&
                    !UserProfileManager.GetInstance().Inventory.IsItemEquipped((IUPEquippableItem)m_data));
                UserProfileManager.GetInstance().Inventory.EquipItem((IUPEquippableItem)m_data);
            }
            else
                throw new NotImplementedException();
        }

        /// <summary>
        /// Mirror of Equip: it expects the item to be equipped and hands it back to the inventory.
        /// Any item that cannot be equipped throws.
        /// </summary>
        protected virtual void UnEquip()
        {
            if (m_data is IUPEquippableItem)
            {
                Debug.Assert(m_data is IUPEquippableItem &&
                    UserProfileManager.GetInstance().Inventory.IsItemEquipped((IUPEquippableItem)m_data));
                UserProfileManager.GetInstance().Inventory.UnequipItem((IUPEquippableItem)m_data);
            }
            else
                throw new NotImplementedException();
        }

        /// <summary>
        /// The fix cost is handled by the inventory call. Affordability was already reflected in
        /// the enabled state of the fix button that leads here.
        /// </summary>
        protected virtual void Fix()
        {
            if (m_data is IUPBrokenableItem)
            {
                UserProfileManager.GetInstance().Inventory.FixItem(m_data);
                AudioManager.GetInstance().PlaySound(AudioManager.Effects.ButtonFixItem);
            }
            else
                throw new NotImplementedException();
        }

        /// <summary>
        /// Sells the item object itself. FishInventoryCellController and
        /// FishStockInventoryCellController override this because their data wraps the real profile
        /// item.
        /// </summary>
        protected virtual void Sell()
        {
            UserProfileManager.GetInstance().Inventory.SellItem(m_data);
            AudioManager.GetInstance().PlaySound(AudioManager.Effects.ButtonSell);
        }

        /// <summary>
        /// Passes the whole item to the inventory's SellAll. It is reached only from the Sell all
        /// button, which appears only when the count is neither -1 nor 1.
        /// </summary>
        protected virtual void SellAll()
        {
            UserProfileManager.GetInstance().Inventory.SellAll(m_data);
            AudioManager.GetInstance().PlaySound(AudioManager.Effects.ButtonSell);
        }

        /// <summary>
        /// The base throws. SetupActionSheet calls this for every consumable item, so each
        /// consumable subclass must override it, or opening its sheet throws.
        /// </summary>
        protected virtual bool CanUse()
        {
            throw new NotImplementedException();
        }

        protected virtual bool IsUnequipAllowed()
        {
            return false;//if false human can't unequip item
        }
        
        /// <summary>
        /// Reached only from the Use button, which is added only for consumable items. Drink, food
        /// and fish food override it.
        /// </summary>
        protected virtual void Use()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Rebuilds the popup from scratch. It adds buttons in a fixed order: fix if broken, then
        /// equip or unequip, then use, then sell. It sizes the popup only after all buttons exist,
        /// then places it at the cell's action button. Each button callback dismisses the popup
        /// before running its action.
        /// </summary>
        public virtual void SetupActionSheet(iGUI.SmartPrefab<iGUISmartPrefab_ActionSheet> actionSheet)
        {
            iGUISmartPrefab_ActionSheet popup = actionSheet.Script;
            UserProfileManager userProfileManager = UserProfileManager.GetInstance();

            // Clearing to zero elements drops buttons left from any earlier fill of the same
            // sheet.
            popup.SetElementsCount(0);

            IUPBrokenableItem brokenableItem = m_data as IUPBrokenableItem;
            bool isBroken = false;
            if (brokenableItem != null && brokenableItem.Broken)
                isBroken = true;

            if (isBroken == true) //fix
            {
                isBroken = true;

                int fixPrice;
                Currency fixCurrency;
                userProfileManager.Inventory.GetFixPrice(m_data, out fixPrice, out fixCurrency);
                // This one result decides two things: whether the fix button is enabled, and
                // whether a get-more-money-or-coins button is added after it.
                bool enoughMoney = userProfileManager.Resource.HaveEnoughMoneyOrCoins(fixPrice, fixCurrency);

                string fixButton = Localization.Translate("IDS_BUTTON_FIX");
                popup.AddButton(fixButton, fixPrice.ToString(), fixCurrency, enoughMoney, () =>
                {
                    popup.Dismiss();
                    Fix();
                });
                if (enoughMoney == false)
                {
                    ShopAndInventoryHelper.FillActionSheetWithGetMoreMoneyOrCoinsButton(popup, fixPrice, fixCurrency, OnNotEnoughMoney, OnNotEnoughCoins);
                }
            }

            IUPEquippableItem equippableItem = m_data as IUPEquippableItem;
            if (equippableItem != null)
            {
                // A broken equippable item still gets its equip or unequip button, but disabled
                // until it is fixed.
                bool enableButton = !isBroken;
                bool isEquiped = userProfileManager.Inventory.IsItemEquipped(equippableItem);

                // Three outcomes. If the item is equipped and unequipping is allowed, an Unequip
                // button is added, enabled unless broken. If it is equipped and unequipping is not
                // allowed, a disabled Equip button is added. If it is not equipped, an Equip
                // button is added, enabled unless broken.
                if (isEquiped == true)
                {
                    if (IsUnequipAllowed() == true)
                    {
                        string unequipButton = Localization.Translate("IDS_BUTTON_UNEQUIP");
                        popup.AddButton(unequipButton, enableButton, () =>
                        {
                            popup.Dismiss();
                            UnEquip();
                        });
                    }
                    else
                    {
                        string equipButton = Localization.Translate("IDS_BUTTON_EQUIP");
                        popup.AddButton(equipButton, false, () =>
                        {
                            popup.Dismiss();
                            Equip();
                        });
                    }
                }
                else
                {
                    string equipButton = Localization.Translate("IDS_BUTTON_EQUIP");
                    popup.AddButton(equipButton, enableButton, () =>
                    {
                        popup.Dismiss();
                        Equip();
                    });
                }
            }

            // The Use button's enabled state comes from the subclass's CanUse. For example, the
            // drink controller allows use only while stamina is below its maximum.
            IUPConsumableItem consumableItem = m_data as IUPConsumableItem;
            if (consumableItem != null)
            {
                string useButton = Localization.Translate("IDS_BUTTON_USE");
                popup.AddButton(useButton, CanUse(), () =>
                {
                    popup.Dismiss();
                    Use();
                });
            }

            // -1 stays the marker for "not countable", as in SetupItemCell.
            IUPCountableItem countableItem = m_data as IUPCountableItem;
            int amount = -1;

            if (countableItem != null)
                amount = countableItem.Amount;

            int sellPrice;
            Currency sellPriceCurrency;

            // -1 or exactly 1 gives a single Sell button priced for one unit. Any other amount, 0
            // included, gives Sell one plus Sell all. With amount 5, the second button is priced
            // by GetSellPrice(m_data, 5, ...).
            if (amount == -1 || amount == 1)
            {
                string sellButton = Localization.Translate("IDS_BUTTON_SELL");
                userProfileManager.Inventory.GetSellPrice(m_data, 1, out sellPrice, out sellPriceCurrency);
                // The price is shown with a leading plus sign because it is money gained. Every
                // sell button in this method is passed true for its enabled state.
                popup.AddButton(sellButton, "+" + sellPrice, sellPriceCurrency, true, () =>
                {
                    popup.Dismiss();
                    Sell();
                });
            }
            else
            {
                string sellButton = Localization.Translate("IDS_BUTTON_SELL_ONE");
                userProfileManager.Inventory.GetSellPrice(m_data, 1, out sellPrice, out sellPriceCurrency);
                popup.AddButton(sellButton, "+" + sellPrice, sellPriceCurrency, true, () =>
                {
                    popup.Dismiss();
                    Sell();
                });
                string sellAllButton = Localization.Translate("IDS_BUTTON_SELL_ALL");
                userProfileManager.Inventory.GetSellPrice(m_data, amount, out sellPrice, out sellPriceCurrency);
                popup.AddButton(sellAllButton, "+" + sellPrice, sellPriceCurrency, true, () =>
                {
                    popup.Dismiss();
                    SellAll();
                });
            }
            // AutoSize must follow the last AddButton call so that the popup fits all the buttons.
            // Positioning comes after sizing.
            popup.AutoSize();
            popup.SetPosition(m_itemCell.Script.GetActionButtonAbsoluteRect());
        }

        #endregion

        /// <summary>
        /// The null check lets the button be pressed safely when nothing has subscribed.
        /// </summary>
        private void OnManipulateClicked()
        {
            if (ManipulateClicked != null)
                ManipulateClicked();
        }

        private void OnNotEnoughMoney()
        {
            if (NotEnoughMoney != null)
                NotEnoughMoney();
        }

        private void OnNotEnoughCoins()
        {
            if (NotEnoughCoins != null)
                NotEnoughCoins() ;
        }
        
        /// <summary>
        /// Creates a fresh action sheet popup on each item tap and fills it through the virtual
        /// SetupDetailsSheet, so subclasses can change what is shown.
        /// </summary>
        protected virtual void ShowDetails()
        {
            iGUI.SmartPrefab<iGUISmartPrefab_ActionSheet> sheet = iGUI.PopupBase.Create<iGUISmartPrefab_ActionSheet>();
            SetupDetailsSheet(sheet);
        }
    }

    /// <summary>
    /// Inventory baits pass false to BaitsDataProvider, while BaitsShopCellController passes true
    /// for the same provider type.
    /// </summary>
    public class BaitsInventoryCellController : BaseInventoryItemCellController<UPBaits>
    {
        /// <summary>
        /// The as cast gives null when BaseItemType is not a Baits, and the provider then receives
        /// that null. The same pattern appears in each constructor below.
        /// </summary>
        public BaitsInventoryCellController(UPBaits item) : base(item, new BaitsDataProvider(item.BaseItemType as Baits, false)) { }
    }

    public class ClothesInventoryCellController : BaseInventoryItemCellController<UPCloth>
    {
        public ClothesInventoryCellController(UPCloth item) : base(item, new ClothesDataProvider(item.BaseItemType as Cloth)) { }
    }

    /// <summary>
    /// A drink can be consumed only while stamina is below its maximum. Using it goes through the
    /// inventory's UseItem.
    /// </summary>
    public class DrinkInventoryCellController : BaseInventoryItemCellController<UPDrink>
    {
        public DrinkInventoryCellController(UPDrink item) : base(item, new DrinkDataProvider(item.BaseItemType as Drink)) { }
        
        protected override void Use()
        {
            UserProfileManager.GetInstance().Inventory.UseItem(m_data);
        }

        protected override bool CanUse()
        {
            return !UserProfileManager.GetInstance().Resource.IsStaminaAtMax();
        }
    }

    /// <summary>
    /// The only override here is IsUnequipAllowed returning true, so an equipped fish finder gets
    /// an enabled Unequip button when it is not broken.
    /// </summary>
    public class FishFinderInventoryCellController : BaseInventoryItemCellController<UPFishFinder>
    {
        public FishFinderInventoryCellController(UPFishFinder item) : base(item, new FishFinderDataProvider(item.BaseItemType as FishFinder)) { }

        protected override bool IsUnequipAllowed()
        {
            return true;
        }
    }

    /// <summary>
    /// Fish food is used at the player's current location rather than through the inventory's
    /// UseItem. Its Use button is enabled only while IsInLocation reports true.
    /// </summary>
    public class FishFoodInventoryCellController : BaseInventoryItemCellController<UPFishFood>
    {
        public FishFoodInventoryCellController(UPFishFood item) : base(item, new FishFoodDataProvider(item.BaseItemType as FishFood)) { }

        protected override void Use()
        {
            UserProfileManager.GetInstance().UseChumInCurrentLocation(m_data);
        }

        protected override bool CanUse()
        {
            return UserProfileManager.GetInstance().IsInLocation();
        }
    }

    /// <summary>
    /// Like the drink controller, but gated on energy instead of stamina.
    /// </summary>
    public class FoodInventoryCellController : BaseInventoryItemCellController<UPFood>
    {
        public FoodInventoryCellController(UPFood item) : base(item, new FoodDataProvider(item.BaseItemType as Food)) { }

        protected override void Use()
        {
            UserProfileManager.GetInstance().Inventory.UseItem(m_data);
        }

        protected override bool CanUse()
        {
            return !UserProfileManager.GetInstance().Resource.IsEnergyAtMax();
        }
    }

    /// <summary>
    /// This controller and the next few only choose their data provider. All cell and sheet
    /// behaviour comes from the base class.
    /// </summary>
    public class LureInventoryCellController : BaseInventoryItemCellController<UPLure> 
    { 
        public LureInventoryCellController(UPLure item) : base(item, new LureDataProvider(item.BaseItemType as Lure)) { } 
    }

    public class ReelAndLineInventoryCellController : BaseInventoryItemCellController<UPReelAndLine> 
    { 
        public ReelAndLineInventoryCellController(UPReelAndLine item) : base(item, new ReelAndLineDataProvider(item.BaseItemType as ReelAndLine)) { } 
    }

    public class RodInventoryCellController : BaseInventoryItemCellController<UPRod> 
    { 
        public RodInventoryCellController(UPRod item) : base(item, new RodDataProvider(item.BaseItemType as Rod)) { }
    }

    public class SupportInventoryCellController : BaseInventoryItemCellController<UPSupport> 
    { 
        public SupportInventoryCellController(UPSupport item) : base(item, new SupportDataProvider(item.BaseItemType as Support)) { } 
    }

    public class TournamentInvitationInventoryCellController : BaseInventoryItemCellController<UPTournamentInvitation> 
    {
        public TournamentInvitationInventoryCellController(UPTournamentInvitation item) : base(item, new TournamentInvitationDataProvider(item.BaseItemType as TournamentInvitation)) { } 
    }

    public class TransportInventoryCellController : BaseInventoryItemCellController<UPTransport> 
    {
        public TransportInventoryCellController(UPTransport item) : base(item, new TransportDataProvider(item.BaseItemType as Transport)) { } 
    }

    /// <summary>
    /// The wrapper item is passed as both the data and the provider. Use changes no inventory state
    /// here; it raises UseFishClicked with the wrapped fish for a subscriber to act on.
    /// </summary>
    public class FishInventoryCellController : CustomInventoryItemCellController<FishInventoryItem>
    {
        public event Action<UPFish> UseFishClicked;

        public FishInventoryCellController(FishInventoryItem item) : base(item, item) { }

        /// <summary>
        /// Sells the wrapped fish, not the wrapper object held in m_data.
        /// </summary>
        protected override void Sell()
        {
            UserProfileManager.GetInstance().Inventory.SellItem(m_data.Fish);
            AudioManager.GetInstance().PlaySound(AudioManager.Effects.ButtonSell);
        }

        protected override void Use()
        {
            if (UseFishClicked != null)
                UseFishClicked(m_data.Fish);
        }
    }

    /// <summary>
    /// Uses the record item as both data and provider and adds no actions of its own.
    /// </summary>
    public class FishRecordInventoryCellController : CustomInventoryItemCellController<FishRecordInventoryItem>
    {
        public FishRecordInventoryCellController(FishRecordInventoryItem item) : base(item, item) { }
    }

    /// <summary>
    /// Works on a wrapped fish stock: Sell removes one unit, SellAll removes the stock's whole
    /// Count, and Use raises UseFishStockClicked.
    /// </summary>
    public class FishStockInventoryCellController : CustomInventoryItemCellController<FishStockInventoryItem>
    {
        public event Action<UPLargeStockOfFishes> UseFishStockClicked;

        public FishStockInventoryCellController(FishStockInventoryItem item) : base(item, item) { }

        protected override void Sell()
        {
            UserProfileManager.GetInstance().Inventory.SellItem(m_data.FishStock, 1);
            AudioManager.GetInstance().PlaySound(AudioManager.Effects.ButtonSell);
        }

        protected override void SellAll()
        {
            // With a Count of 12, this sells all 12 in one SellItem call.
            UPLargeStockOfFishes fishStock = m_data.FishStock;
            UserProfileManager.GetInstance().Inventory.SellItem(fishStock, fishStock.Count);
            AudioManager.GetInstance().PlaySound(AudioManager.Effects.ButtonSell);
        }

        protected override void Use()
        {
            if (UseFishStockClicked != null)
                UseFishStockClicked(m_data.FishStock);
        }
    }
}



namespace ZennoNix.ShopAndInventory
{
    /// <summary>
    /// Display-only controller for loot slots. The loot item is its own data provider, and the
    /// background color comes from the caller. The cell never gets a main button, and
    /// SetupActionSheet just dismisses any sheet it receives.
    /// </summary>
    public class LootInventoryCellController : IItemCellController, IInventoryItemCellController
    {
        protected iGUI.SmartPrefab<iGUISmartPrefab_ItemObject> m_itemCell;
        protected LootInventoryItem m_data;
        protected IItemCellDataProvider m_dataProvider;
        /// <summary>
        /// The caller picks this color, unlike other controllers, which derive the color from the
        /// item's equipped state.
        /// </summary>
        private iGUISmartPrefab_ItemObject.BackColor m_backColor;

        public event Action ManipulateClicked;
        public event Action NotEnoughMoney;
        public event Action NotEnoughCoins;

        public LootInventoryCellController(LootInventoryItem item, iGUISmartPrefab_ItemObject.BackColor color)
        {
            m_data = item;
            m_dataProvider = item;
            m_backColor = color;
        }

        #region IItemCellController Members
        public object GetData()
        {
            return m_data;
        }

        public void SetupItemCell(iGUI.SmartPrefab<iGUISmartPrefab_ItemObject> itemCell)
        {
            m_itemCell = itemCell;

            // A count of 0 or less shows an empty slot with a blank name and null params and
            // image. The cast to Texture2D chooses between SetItemImage overloads, since a bare
            // null would be ambiguous.
            if (m_data.GetCount() > 0)
            {
                itemCell.Script.SetItemName(m_dataProvider.GetName());
                itemCell.Script.SetItemParams(m_dataProvider.GetParams());
                // There is no texture fallback here: whatever GetImageAsset returns is passed
                // straight on.
                itemCell.Script.SetItemImage(m_dataProvider.GetImageAsset());
            }
            else
            {
                itemCell.Script.SetItemName(string.Empty);
                itemCell.Script.SetItemParams(null);
                itemCell.Script.SetItemImage((UnityEngine.Texture2D)null);
            }

         
            itemCell.Script.SetIcon(iGUISmartPrefab_ItemObject.ItemIcon.None);
            itemCell.Script.SetBackColor(m_backColor);
            itemCell.Script.SetNoButton();
            itemCell.Script.SetItemClickAction(ShowDetails);
        }

        /// <summary>
        /// Like the generic controller, this reads the cell stored by SetupItemCell to position the
        /// details popup.
        /// </summary>
        public void SetupDetailsSheet(iGUI.SmartPrefab<iGUISmartPrefab_ActionSheet> actionSheet)
        {
            ShopAndInventoryHelper.FillActionSheetWithDetailsAndShow(actionSheet.Script, m_dataProvider.GetDetails(), m_itemCell.Script.GetItemButtonAbsoluteRect());
        }

        /// <summary>
        /// Loot offers no actions, so any action sheet handed over is closed at once.
        /// </summary>
        public void SetupActionSheet(iGUI.SmartPrefab<iGUISmartPrefab_ActionSheet> actionSheet)
        {
            actionSheet.Script.Dismiss();
        }

        #endregion

        private void OnManipulateClicked()
        {
            if (ManipulateClicked != null)
                ManipulateClicked();
        }

        private void OnNotEnoughMoney()
        {
            if (NotEnoughMoney != null)
                NotEnoughMoney();
        }

        private void OnNotEnoughCoins()
        {
            if (NotEnoughCoins != null)
                NotEnoughCoins();
        }

        /// <summary>
        /// Item taps still open details, including on an empty slot, whose details come from the
        /// provider as usual.
        /// </summary>
        protected virtual void ShowDetails()
        {
            iGUI.SmartPrefab<iGUISmartPrefab_ActionSheet> sheet = iGUI.PopupBase.Create<iGUISmartPrefab_ActionSheet>();
            SetupDetailsSheet(sheet);
        }
    }
}



namespace ZennoNix.ShopAndInventory
{
    /// <summary>
    /// Controller for items that implement ICustomInventoryItem. These items report their own
    /// count, sellability, usability, usability check and sell price, so this class queries m_data
    /// directly. Subclasses supply Sell, SellAll and Use.
    /// </summary>
    public class CustomInventoryItemCellController<T> : IItemCellController, IInventoryItemCellController
        where T : ICustomInventoryItem
    {
        protected iGUI.SmartPrefab<iGUISmartPrefab_ItemObject> m_itemCell;
        protected T m_data;
        protected IItemCellDataProvider m_dataProvider;

        public event Action ManipulateClicked;
        public event Action NotEnoughMoney;
        public event Action NotEnoughCoins;

        public CustomInventoryItemCellController(T item, IItemCellDataProvider dataProvider)
        {
            m_data = item;
            m_dataProvider = dataProvider;
        }

        #region IItemCellController Members
        public object GetData()
        {
            return m_data;
        }

        public void SetupItemCell(iGUI.SmartPrefab<iGUISmartPrefab_ItemObject> itemCell)
        {
            m_itemCell = itemCell;
            itemCell.Script.SetItemName(m_dataProvider.GetName());
            itemCell.Script.SetItemParams(m_dataProvider.GetParams());

            Asset image = m_dataProvider.GetImageAsset();
            if (image != null)
                itemCell.Script.SetItemImage(image);
            else
                itemCell.Script.SetItemImage(m_dataProvider.GetImageTexture());

            itemCell.Script.SetBackColor(iGUISmartPrefab_ItemObject.BackColor.Green);//always green color because you can not equip it

            // -1 marks a non-countable item, as in the generic controller. GetCount is read only
            // when IsCountable is true.
            int amount = -1;

            if (m_data.IsCountable())
                amount = m_data.GetCount();

            if (m_dataProvider.DisplayCaviar() == true)
                itemCell.Script.SetIcon(iGUISmartPrefab_ItemObject.ItemIcon.Roe);
            else
                itemCell.Script.SetIcon(iGUISmartPrefab_ItemObject.ItemIcon.None);


            // A main button is drawn only when the item can be sold or used. For example, a
            // countable item with 4 units gets the countable label built with 4.
            if (HaveActions() == true)
            {
                string button;
                if (amount != -1)
                    button = Localization.Translate("IDS_BUTTON_USE_COUNTABLE", amount);
                else
                    button = Localization.Translate("IDS_BUTTON_USE");

                itemCell.Script.SetButton(iGUISmartPrefab_ItemObject.ButtonColor.Blue, button, OnManipulateClicked);
            }
            else
                itemCell.Script.SetNoButton();
   

            itemCell.Script.SetItemClickAction(ShowDetails);
        }

        public virtual void SetupDetailsSheet(iGUI.SmartPrefab<iGUISmartPrefab_ActionSheet> actionSheet)
        {
            ShopAndInventoryHelper.FillActionSheetWithDetailsAndShow(actionSheet.Script, m_dataProvider.GetDetails(), m_itemCell.Script.GetItemButtonAbsoluteRect());
        }

        /// <summary>
        /// True when the item can be sold, used, or both. Both the main button and the sheet
        /// contents follow these same two flags.
        /// </summary>
        private bool HaveActions()
        {
            return m_data.IsSellable() || m_data.IsUsable(); 
        }   

        /// <summary>
        /// The base throws. Sell and SellAll are reached only through buttons that SetupActionSheet
        /// adds when IsSellable is true, so a sellable item type needs overrides.
        /// </summary>
        protected virtual void Sell()
        {
            throw new NotImplementedException();
        }

        protected virtual void SellAll()
        {
            throw new NotImplementedException();
        }

        protected virtual void Use()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Unlike the generic controller, this one is not virtual and lists sell buttons before the
        /// Use button. It still clears the sheet first, and it sizes and positions the popup last.
        /// </summary>
        public void SetupActionSheet(iGUI.SmartPrefab<iGUISmartPrefab_ActionSheet> actionSheet)
        {
            iGUISmartPrefab_ActionSheet popup = actionSheet.Script;
            popup.SetElementsCount(0);

            if (m_data.IsSellable())
            {
                int amount = -1;
                if (m_data.IsCountable())
                    amount = m_data.GetCount();

                int sellPrice;
                Currency sellPriceCurrency;

                // Same split as the generic controller, but prices come from the item's own
                // GetSellPrice. Amount -1 or 1 gives one Sell button; any other count gives Sell
                // one plus Sell all.
                if (amount == -1 || amount == 1)
                {
                    string sellButton = Localization.Translate("IDS_BUTTON_SELL");
                    m_data.GetSellPrice(1, out sellPrice, out sellPriceCurrency);
                    popup.AddButton(sellButton, "+" + sellPrice, sellPriceCurrency, true, () =>
                    {
                        popup.Dismiss();
                        Sell();
                    });
                }
                else
                {
                    string sellButton = Localization.Translate("IDS_BUTTON_SELL_ONE");
                    m_data.GetSellPrice(1, out sellPrice, out sellPriceCurrency);
                    popup.AddButton(sellButton, "+" + sellPrice, sellPriceCurrency, true, () =>
                    {
                        popup.Dismiss();
                        Sell();
                    });
                    string sellAllButton = Localization.Translate("IDS_BUTTON_SELL_ALL");
                    m_data.GetSellPrice(amount, out sellPrice, out sellPriceCurrency);
                    popup.AddButton(sellAllButton, "+" + sellPrice, sellPriceCurrency, true, () =>
                    {
                        popup.Dismiss();
                        SellAll();
                    });
                }
            }

            if (m_data.IsUsable())
            {
                string useButton = Localization.Translate("IDS_BUTTON_USE");
                // Enabled or disabled by the item's own CanUse, not by a controller override.
                popup.AddButton(useButton, m_data.CanUse(), () =>
                {
                    popup.Dismiss();
                    Use();
                });
            }

            popup.AutoSize();
            popup.SetPosition(m_itemCell.Script.GetActionButtonAbsoluteRect());
        }
        #endregion

        private void OnManipulateClicked()
        {
            if (ManipulateClicked != null)
                ManipulateClicked();
        }

        private void OnNotEnoughMoney()
        {
            if (NotEnoughMoney != null)
                NotEnoughMoney();
        }

        private void OnNotEnoughCoins()
        {
            if (NotEnoughCoins != null)
                NotEnoughCoins();
        }
        
        protected virtual void ShowDetails()
        {
            iGUI.SmartPrefab<iGUISmartPrefab_ActionSheet> sheet = iGUI.PopupBase.Create<iGUISmartPrefab_ActionSheet>();
            SetupDetailsSheet(sheet);
        }
    }
}



namespace ZennoNix.ShopAndInventory
{
    /// <summary>
    /// Minimal controller that only stores and returns its data. SetupItemCell is virtual so
    /// subclasses can draw the cell, and SetupDetailsSheet throws.
    /// </summary>
    public class CellControllerBase<T> : IItemCellController
    {
        protected T m_data;

        public CellControllerBase(T data)
        {
            m_data = data;
        }

        #region IItemCellController Members
        public object GetData()
        {
            return m_data;
        }

        public virtual void SetupItemCell(iGUI.SmartPrefab<iGUISmartPrefab_ItemObject> itemCell)
        {
            throw new NotImplementedException();
        }

        public void SetupDetailsSheet(iGUI.SmartPrefab<iGUISmartPrefab_ActionSheet> actionSheet)
        {
            throw new NotImplementedException();
        }
        #endregion
    }

    /// <summary>
    /// Draws a catalog loot entry as its image on a yellow background. It sets no name, params,
    /// button or click action.
    /// </summary>
    public class LootCellController : CellControllerBase<ZennoNix.Catalog.Loot>
    {
        public LootCellController(ZennoNix.Catalog.Loot loot) : base(loot) {}

        public override void SetupItemCell(iGUI.SmartPrefab<iGUISmartPrefab_ItemObject> itemCell)
        {
            ZennoNix.Catalog.Loot loot = m_data;
            itemCell.Script.SetItemImage(loot.XmlModel.Image);
            itemCell.Script.SetBackColor(iGUISmartPrefab_ItemObject.BackColor.Yellow);    
        }
    }
}



namespace ZennoNix.ShopAndInventory
{
    /// <summary>
    /// Each shop controller passes the catalog item and a matching data provider to
    /// ShopItemCellController. Each overrides Buy to purchase through the inventory and then play
    /// the buy sound.
    /// </summary>
    public class BaitsShopCellController : ShopItemCellController<Baits>
    {
        /// <summary>
        /// Passes true to BaitsDataProvider, where the inventory baits controller passes false.
        /// </summary>
        public BaitsShopCellController(Baits baits) : base(baits, new BaitsDataProvider(baits, true)) { }

        protected override void Buy()
        {
            // Buys a quantity of one. The clothes, fish finder and reel-and-line controllers call
            // the BuyItem overload without a quantity.
            UserProfileManager.GetInstance().Inventory.BuyItem(m_itemData, 1);
            AudioManager.GetInstance().PlaySound(AudioManager.Effects.ButtonBuy);
        }
    }

    public class ClothesShopCellController : ShopItemCellController<Cloth>
    {
        public ClothesShopCellController(Cloth clothes) : base(clothes, new ClothesDataProvider(clothes)) { }

        protected override void Buy()
        {
            UserProfileManager.GetInstance().Inventory.BuyItem(m_itemData);
            AudioManager.GetInstance().PlaySound(AudioManager.Effects.ButtonBuy);
        }

        /// <summary>
        /// Clothes add extra lock reasons, built by the helper for property items, on top of
        /// whatever the base controller checks.
        /// </summary>
        protected override AdditionalLockReason[] GetAdditionalLockReasons()
        {
            return ShopAndInventoryHelper.GetAdditionalLocksForPropertyItem(m_itemData);
        }
    }

    public class DrinkShopCellController : ShopItemCellController<Drink>
    {
        public DrinkShopCellController(Drink drink) : base(drink, new DrinkDataProvider(drink)) { }

        protected override void Buy()
        {
            UserProfileManager.GetInstance().Inventory.BuyItem(m_itemData, 1);
            AudioManager.GetInstance().PlaySound(AudioManager.Effects.ButtonBuy);
        }
    }

    public class FishFinderShopCellController : ShopItemCellController<FishFinder>
    {
        public FishFinderShopCellController(FishFinder fishFinder) : base(fishFinder, new FishFinderDataProvider(fishFinder)) { }

        protected override void Buy()
        {
            UserProfileManager.GetInstance().Inventory.BuyItem(m_itemData);
            AudioManager.GetInstance().PlaySound(AudioManager.Effects.ButtonBuy);
        }
    }

    public class FishFoodShopCellController : ShopItemCellController<FishFood>
    {
        public FishFoodShopCellController(FishFood fishFood) : base(fishFood, new FishFoodDataProvider(fishFood)) { }
        
        protected override void Buy()
        {
            UserProfileManager.GetInstance().Inventory.BuyItem(m_itemData, 1);
            AudioManager.GetInstance().PlaySound(AudioManager.Effects.ButtonBuy);
        }
    }

    public class FoodShopCellController : ShopItemCellController<Food>
    {
        public FoodShopCellController(Food food) : base(food, new FoodDataProvider(food)) { }

        protected override void Buy()
        {
            UserProfileManager.GetInstance().Inventory.BuyItem(m_itemData, 1);
            AudioManager.GetInstance().PlaySound(AudioManager.Effects.ButtonBuy);
        }
    }

    public class LureShopCellController : ShopItemCellController<Lure>
    {
        public LureShopCellController(Lure lure) : base(lure, new LureDataProvider(lure)) { }

        protected override void Buy()
        {
            UserProfileManager.GetInstance().Inventory.BuyItem(m_itemData, 1);
            AudioManager.GetInstance().PlaySound(AudioManager.Effects.ButtonBuy);
        }
    }

    public class ReelAndLineShopCellController : ShopItemCellController<ReelAndLine>
    {
        public ReelAndLineShopCellController(ReelAndLine reelAndLine) : base(reelAndLine, new ReelAndLineDataProvider(reelAndLine)) { }

        protected override void Buy()
        {
            UserProfileManager.GetInstance().Inventory.BuyItem(m_itemData);
            AudioManager.GetInstance().PlaySound(AudioManager.Effects.ButtonBuy);
        }
    }
}
