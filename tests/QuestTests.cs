using System;
using System.IO;
using System.Linq;
using iGUI;
using UnityEngine;
using Xunit;
using ZennoNix;
using ZennoNix.Catalog;
using ZennoNix.Common;
using ZennoNix.Quests;
using ZennoNix.UserProfile;
using ZennoNix.UserSession;

/// <summary>
/// Quests: the shipped catalog's quests on a guest's profile, through QuestsManager and a
/// scene's QuestLogicHelper with its QuestGUIDirector, as the management and fishing scenes join them.
/// </summary>
public class QuestTests : IDisposable
{
    readonly GameServerProcess m_server;
    QuestLogicHelper m_quests;

    public QuestTests()
    {
        m_server = GameStart.WithServer();
    }

    public void Dispose()
    {
        // The quests manager and the game events outlive scenes; unsubscribe as logout does.
        if (m_quests != null) m_quests.Reset();
        QuestsManager.SharedInstance.Reset();
        m_server.Dispose();
        Host.Reset();
    }

    /// <summary>
    /// Logs a guest in and starts the session's quests as AuthorizationLogicDirector.InitSession
    /// does, then joins a quest helper to a dialog display and quests panel as a scene does.
    /// </summary>
    UPProfile StartSession(Action<UPProfile> setUp)
    {
        var user = GameStart.GuestLogin();
        setUp(user.Profile);
        UserProfileManager.GetInstance().SetProfile(user);
        QuestsManager.SharedInstance.Init();

        var root = new GameObject("iGUI Root").AddComponent<iGUIRoot>();
        var mainScreen = root.addElement<iGUIContainer>("mainScreen");
        var display = new ActiveOnlyDialogDisplayImpl(mainScreen);
        var panel = SmartPrefab<iGUISmartPrefab_QuestsPanel>.CreateReferenceFromElement(
            mainScreen.addElement<iGUISmartObjectHolder>("questsPanelHolder").GetInstance());
        panel.Script.InitSmartObject();
        m_quests = new QuestLogicHelper("QuestTests");
        m_quests.SetGUIDirector(new QuestGUIDirector(display, panel, new MessagesGUIContainer(display)));
        m_quests.ShowUserCurrentQuestsOnPanel();
        return user.Profile;
    }

    static iGUIElement Shown(string name, string text = null)
    {
        return iGUIHost.ShownElements().LastOrDefault(e => e.name == name && (text == null || e.label.text == text));
    }

    static void Click(string name)
    {
        Assert.True(iGUIHost.Click(name), "nothing shown to click: " + name);
        Host.Frame(0.05f);
    }

    [Fact]
    public void FirstCatchQuestBeginsAtLevelOneAdvancesOnCaughtFishAndPaysItsReward()
    {
        var profile = StartSession(p => { });
        var catalog = CatalogManager.Shared;
        var quest = catalog.QuestsCatalogManager.GetQuest("quest.qFishingFirstCatch");

        // Its level trigger holds for a new player, so the scene begins it and shows its conditions.
        Assert.True(m_quests.IsNewQuestsAvailable());
        m_quests.BeginNewQuest();
        var current = QuestsManager.SharedInstance.GetCurrentQuest(quest.XmlModel.id);
        Assert.NotNull(current);
        Assert.True(profile.Quests.IsObjectExists(quest.XmlModel.id));
        Assert.NotNull(Shown("labelTask", "Catch 3 fish"));
        Click("questInfo3AcceptButton");
        Frames.RunUntil(() => m_server.Received("POST api/account/update"));

        // The fishing minigame reports each catch through the game events.
        var roach = catalog.FishSpeciesManager.GetFishSpecies("fish.roach");
        var lake = catalog.FishingLocationsManager.GetFishingLocation("location.lakeMichigan");
        for (int i = 0; i < 3; i++)
        {
            Assert.False(m_quests.IsNewCompletedQuestsAvailable());
            GameEventsManager.SharedInstance.OnFishWasCaught(roach, false, false, 1.5f, lake, null, null, null, null, null);
        }
        Assert.Equal(3, current.Quest.States[0].Number);
        Assert.Equal(1, current.ResolvedQuestConditionsCount);

        // The scene shows the prize of the completed quest; the reward is given and saved.
        int coins = profile.Coins, experience = profile.Experience, saves = m_server.Count("POST api/account/update");
        Assert.True(m_quests.IsNewCompletedQuestsAvailable());
        m_quests.ShowCompletedQuestPrize();
        Assert.Equal(coins + quest.Reward.XmlModel.Coins, profile.Coins);
        Assert.Equal(experience + quest.Reward.XmlModel.Expirience, profile.Experience);
        Assert.True(profile.QuestsCompleted.IsObjectExists(quest.XmlModel.id));
        Assert.False(profile.Quests.IsObjectExists(quest.XmlModel.id));
        Assert.NotNull(Shown("questCompletePopup"));
        Frames.RunUntil(() => m_server.Count("POST api/account/update") > saves);
    }

    [Fact]
    public void ConditionWithAPriceIsSkippedForMoneyFromTheQuestInfo()
    {
        // At level 2 the site quests begin; the cafe quest's first condition can be bought.
        var profile = StartSession(p => { p.Level = 2; p.Money = 10; });
        var quest = CatalogManager.Shared.QuestsCatalogManager.GetQuest("quest.qEconomicFirstBuilding");
        // Level-1 and level-2 quests begin in catalog order, each shown until the player closes it.
        int begun = 0;
        while (true)
        {
            m_quests.BeginNewQuest();
            begun++;
            if (QuestsManager.SharedInstance.GetCurrentQuest(quest.XmlModel.id) != null) break;
            Click("questInfo3AcceptButton");
        }
        var current = QuestsManager.SharedInstance.GetCurrentQuest(quest.XmlModel.id);
        int price = quest.Conditions[0].GetCompleteForMoney().Value;

        // The player taps the skip button on the condition's row of the shown quest info.
        var row = Shown("labelTask", "Build an angler's cafe").container;
        Assert.Equal("skip " + price, row.items.First(e => e.name == "ButtonLabel").label.text);
        var skip = (iGUIButton)row.items.First(e => e.name == "Button");
        // Each begun quest was saved; the skip's save comes after them.
        Frames.RunUntil(() => m_server.Count("POST api/account/update") == begun);
        skip.clickCallback(skip);

        Assert.Equal(10 - price, profile.Money);
        Assert.True(current.QuestConditions[0].IsConditionTrue());
        Assert.False(current.QuestConditions[1].IsConditionTrue());
        Assert.Equal(1, current.Quest.States[0].Number);
        Assert.False(row.items.First(e => e.name == "gizmoButtonSkip").enabled);
        Frames.RunUntil(() => m_server.Count("POST api/account/update") > begun);
    }
}
