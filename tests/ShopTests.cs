using System;
using System.IO;
using System.Linq;
using iGUI;
using UnityEngine;
using Xunit;
using ZennoNix;
using ZennoNix.Catalog;
using ZennoNix.ShopAndInventory;
using ZennoNix.UserProfile;
using ZennoNix.UserSession;

/// <summary>
/// Shop and inventory: a guest's profile changed through the shop and inventory
/// cell controllers, set up on item cells and driven by their buttons as the shop and inventory
/// popups do.
/// </summary>
public class ShopTests : IDisposable
{
    readonly GameServerProcess m_server;
    iGUIContainer m_row;

    public ShopTests()
    {
        m_server = GameStart.WithServer();
    }

    public void Dispose()
    {
        m_server.Dispose();
        Host.Reset();
    }

    /// <summary>Logs a guest in, lets the test change the profile, and sets it as the session's.</summary>
    UPProfile StartSession(Action<UPProfile> setUp)
    {
        var user = GameStart.GuestLogin();
        setUp(user.Profile);
        UserProfileManager.GetInstance().SetProfile(user);
        m_row = new GameObject("iGUI Root").AddComponent<iGUIRoot>().addElement<iGUIContainer>("containerRow1");
        return user.Profile;
    }

    static Rod Rod(string id) { return CatalogManager.Shared.InventoryManager.GetRod(id); }

    /// <summary>Sets a controller up on a new cell, as the popups' pages do.</summary>
    SmartPrefab<iGUISmartPrefab_ItemObject> Cell(IItemCellController controller)
    {
        var cell = SmartPrefab<iGUISmartPrefab_ItemObject>.Create(m_row, "iGUISmartPrefab_ShopItemObject");
        controller.SetupItemCell(cell);
        return cell;
    }

    /// <summary>Opens the action sheet of an inventory cell as the inventory popup does.</summary>
    static void OpenActionsOnManipulate(IInventoryItemCellController controller)
    {
        controller.ManipulateClicked += () => controller.SetupActionSheet(PopupBase.Create<iGUISmartPrefab_ActionSheet>());
    }

    /// <summary>Taps the shown button whose smart object shows this text.</summary>
    static void Tap(string text)
    {
        var label = iGUIHost.ShownElements().LastOrDefault(e => e.label != null && e.label.text == text);
        Assert.True(label != null, string.Join("\n", iGUIHost.ShownElements().Select(e => e.GetType().Name + " " + e.name + ": " + (e.label == null ? "" : e.label.text) + " in " + (e.container == null ? "" : e.container.name))));
        var button = Descendants(label.container).OfType<iGUIButton>().First(b => b.enabled && !b.passive);
        button.clickCallback(button);
        Host.Frame(0.05f);
    }

    static System.Collections.Generic.IEnumerable<iGUIElement> Descendants(iGUIContainer container)
    {
        foreach (var e in container.items)
        {
            yield return e;
            if (e is iGUIContainer)
                foreach (var d in Descendants((iGUIContainer)e)) yield return d;
        }
    }

    int Saves { get { return m_server.Count("POST api/account/update"); } }

    [Fact]
    public void BuyingARodDeductsItsCatalogCostAndSavesTheProfile()
    {
        var rod = Rod("inv.rod.uLightBasic");
        var profile = StartSession(p => p.Coins = 200);
        int saves = Saves, rods = profile.RodItems.Count();

        Cell(new RodShopCellController(rod));
        Tap(rod.Cost.XmlModel.Coins.ToString());

        Assert.Equal(200 - rod.Cost.XmlModel.Coins, profile.Coins);
        Assert.Equal(rods + 1, profile.RodItems.Count());
        Assert.Contains(profile.RodItems, r => r.BaseItemType == rod);
        Frames.RunUntil(() => Saves > saves);
    }

    [Fact]
    public void TooFewCoinsLocksTheCellAndItsSheetRaisesNotEnoughCoins()
    {
        var rod = Rod("inv.rod.uLightBasic");
        var profile = StartSession(p => p.Coins = 100);
        int rods = profile.RodItems.Count();
        int notEnoughCoins = 0;
        var controller = new RodShopCellController(rod);
        controller.NotEnoughCoins += () => notEnoughCoins++;

        // The red button still shows the price; tapping it opens the locked sheet.
        var cell = Cell(controller);
        Assert.True(cell.Script.redPanel.enabled);
        Tap(rod.Cost.XmlModel.Coins.ToString());
        Tap("Get coins");

        Assert.Equal(1, notEnoughCoins);
        Assert.Equal(100, profile.Coins);
        Assert.Equal(rods, profile.RodItems.Count());
    }

    [Fact]
    public void EquippingAnOwnedRodFromTheInventoryMakesItTheEquippedRod()
    {
        UPRod owned = null;
        var profile = StartSession(p => { owned = new UPRod(Rod("inv.rod.uLightBasic")); p.Items.AddObject(owned); });
        Assert.NotSame(owned, profile.EquippedItems.Rod);
        int saves = Saves;

        var controller = new RodInventoryCellController(owned);
        OpenActionsOnManipulate(controller);
        Cell(controller);
        Tap("Use");
        Tap("Equip");

        Assert.Same(owned, profile.EquippedItems.Rod);
        Frames.RunUntil(() => Saves > saves);
    }

    [Fact]
    public void SellingBaitsPaysHalfTheirPackCostPerUnitSoldFloored()
    {
        // Small worms: 20 coins a pack of 20; a sale pays half the cost for the share of a pack.
        var worms = CatalogManager.Shared.InventoryManager.GetBaits("inv.baits.smallWorms");
        UPBaits stack = null;
        var profile = StartSession(p => { p.Coins = 50; stack = new UPBaits(worms, 40); p.Items.AddObject(stack); });

        var controller = new BaitsInventoryCellController(stack);
        OpenActionsOnManipulate(controller);
        var cell = Cell(controller);

        // One worm is worth floor(20 * 0.5 / 20) = 0 coins.
        Tap("Use (40)");
        Tap("Sell one");
        Assert.Equal(39, stack.Amount);
        Assert.Equal(50, profile.Coins);

        // The other 39 are worth floor(20 * 0.5 * 39 / 20) = 19, and the empty stack leaves the profile.
        // The popup sets its cells up again when the profile is updated.
        int saves = Saves;
        controller.SetupItemCell(cell);
        Tap("Use (39)");
        Tap("Sell all");
        Assert.Equal(0, stack.Amount);
        Assert.Equal(69, profile.Coins);
        Assert.DoesNotContain(stack, profile.Items.Objects);
        Frames.RunUntil(() => Saves > saves);
    }
}
