/*
 * Draws a column of IMGUI test buttons that each build a quest-related iGUI prefab under root1.
 * Each prefab is filled with data from catalog quests whose states are set by hand. Awake stores
 * the instance and loads the catalog, and every button reads that catalog, so Awake has to run
 * before any press. Most buttons toggle: the first press creates the prefab, plus a
 * QuestController initialized against a new UPUser profile, and the next press removes the
 * prefab's root element. One bool field per prefab records which press comes next. The completion
 * popup button builds a new popup on every press, and the popup removes itself from its dismiss or
 * share callbacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using iGUI;
using UnityEngine;
using IxleNor;
using ZennoNix;
using ZennoNix.Common;
using ZennoNix.UserProfile;
using log4net;
using ZennoNix.Quests;
using ZennoNix.Catalog;
using ZennoNix.FBDialogs;

public class iGUICode_QuestsPopupTest : MonoBehaviour
{
    /// <summary>
    /// Title and button label handed to SetStyle of the completion popup.
    /// </summary>
    private const string _questRewardScreenTitle = "QuestComplete!";
    private const string _questRewardScreenButtonLabel = "share";

    [HideInInspector]
    public iGUIButton button1;

    [HideInInspector]
	public iGUIImage image1;

	public iGUIRoot root1;

    /// <summary>
    /// Set in Awake, so getInstance returns null until some instance has woken; a later Awake
    /// overwrites it.
    /// </summary>
    private static iGUICode_QuestsPopupTest instance;

    private static ILog LOG = LogManager.GetLogger(typeof(iGUICode_QuestsPopupTest));

    /// <summary>
    /// True while questsPanel is on screen, meaning the next press of its button removes it instead
    /// of creating it.
    /// </summary>
    private bool panelShowFlag = false;

    private SmartPrefab<iGUISmartPrefab_QuestsPanel> questsPanel;

    private bool panelObjectShowFlag = false;

    private SmartPrefab<iGUISmartPrefab_QuestObject> questsPanelObject;

    private bool cellShowFlag = false;

    private SmartPrefab<iGUISmartPrefab_QuestCellObject> cellObject;

    private bool questInfoShowFlag = false;

    private SmartPrefab<iGUISmartPrefab_QuestInfo3Popup> questInfoObject;

    // Use this for initialization
    void Awake()
    {
        instance = this;

        // Loads the catalog before any OnGUI pass reads CatalogManager.Shared.
        CatalogManager.Initialize("_Catalog/Catalog");
    }

    public static iGUICode_QuestsPopupTest getInstance()
    {
        return instance;
    }

    public void OnGUI()
    {
        // Passed unchanged as the last argument of every AddQuest call in the quests panel
        // section.
        Boolean showFlag = true;

        // Every button sits at x 800, and posy grows by buttonHeight + rowGap, so the five buttons
        // land at y 10, 50, 90, 130 and 170.
        int posx = 800;
        int posy = 10;
        int buttonWidth = 200;
        int buttonHeight = 30;
        int rowGap = 10;

        // GUI.Button returns true only when the button is clicked.
        if (GUI.Button(new Rect(posx, posy, buttonWidth, buttonHeight), "QuestCompletePopup"))
        {
            var quest = CatalogManager.Shared.QuestsCatalogManager.GetQuest("quest.qFishingRareSpecies");
            // No flag guards this button, so every click adds another popup to root1.
            var questComplete = SmartPrefab<iGUISmartPrefab_QuestCompletePopup>.Create(root1);
            questComplete.Script.SetStyle(_questRewardScreenTitle, _questRewardScreenButtonLabel, true);
            questComplete.Script.SetQuestInfo(quest.XmlModel.Description, quest.Reward);
            // Each lambda captures the questComplete of its own click, so every popup removes only
            // its own root element.
            questComplete.Script.Dismissed += (sender) =>
            {
                root1.removeElement(questComplete.Script.GetRootElement());
            };
            questComplete.Script.ShareButtonClicked += (sender) =>
            {
                // Success and cancel both close the popup. A failure only asserts with the error
                // text and leaves the popup open.
                ShareingHelper.ShareQuestReward(quest,           //share quest reward
                    () =>
                    {
                        root1.removeElement(questComplete.Script.GetRootElement());
                    },            //success callback
                    () =>
                    {
                        root1.removeElement(questComplete.Script.GetRootElement());
                    },    //cancel callback
                    (error) =>
                    {
                        IxleNor.Debug.Assert(false, "Quest reward sharing error: " + error);
                    }        //fail callback
                    );
            };
        }
        posy += (buttonHeight + rowGap);

        if (GUI.Button(new Rect(posx, posy, buttonWidth, buttonHeight), "QuestCellObjectPrefab"))
        {
            // When the flag is false a new cell is built; when it is true, the cell from the
            // previous press is removed.
            if (!cellShowFlag)
            {
                cellObject = SmartPrefab<iGUISmartPrefab_QuestCellObject>.Create(root1);

                var quest = CatalogManager.Shared.QuestsCatalogManager.GetQuest("quest.qEconomicSiteTropicalLake");
                var upquest = new UPQuest(quest);

                // The timer is re-initialized with the current local time on each press, before
                // the user and controller are made.
                MainTimer.InitTimer(DateTime.Now);

                var upuser = new UPUser("123");

                // Both controller callbacks are empty, so nothing in this test reacts to them.
                var qc = new QuestController((quester) =>
                {
                },
                (quester) =>
                {
                },
                upquest);
                qc.Init(upuser.Profile);

                // The states are written after qc.Init, and the cell below reads its progress
                // number from qc.Quest.States.
                upquest.States[0].Number = 1; //set available level
                upquest.States[1].Number = 5; //set quest start value
                upquest.States[2].Number = 0; //set quest complete value

                // n = 1 selects the second condition and its matching state. The cell shows the
                // condition's truth, its text, its target count (GetCount for countable
                // conditions, otherwise 1), the state number and its money price.
                var n = 1;
                cellObject.Script.SetQuestInfo(
                    qc.QuestConditions[n].IsConditionTrue(),
                    qc.Quest.QuestDescription.Conditions[n].GetDescription(),
                    (qc.Quest.QuestDescription.Conditions[n] is ICountableQuestCondition) ? (qc.Quest.QuestDescription.Conditions[n] as ICountableQuestCondition).GetCount() : 1,
                    qc.Quest.States[n].Number,
                    qc.Quest.QuestDescription.Conditions[n].GetCompleteForMoney(),
                    () =>
                    {
                    }
                );
            }
            else
            {
                root1.removeElement(cellObject.Script.GetRootElement());
            }

            // Flipped after either branch, so presses alternate between create and remove.
            cellShowFlag = !cellShowFlag;
        }
        posy += (buttonHeight + rowGap);

        //quest info form
        if (GUI.Button(new Rect(posx, posy, buttonWidth, buttonHeight), "QuestInfo3PopupPrefab"))
        {
            if (!questInfoShowFlag)
            {
                questInfoObject = SmartPrefab<iGUISmartPrefab_QuestInfo3Popup>.Create(root1);

                var quest = CatalogManager.Shared.QuestsCatalogManager.GetQuest("quest.qEconomicBoatRentLarge");
                var upquest = new UPQuest(quest);

                MainTimer.InitTimer(DateTime.Now);

                var upuser = new UPUser("123");

                var qc = new QuestController((quester) =>
                {
                },
                (quester) =>
                {
                },
                upquest);
                qc.Init(upuser.Profile);

                upquest.States[0].Number = 1; //set available level
                upquest.States[1].Number = 5; //set quest start value
                upquest.States[2].Number = 1; //set quest complete value

                questInfoObject.Script.SetQuestInfo(qc.Quest.QuestDescription.XmlModel.Name);

                // This expects the quest to have at least three conditions and three states,
                // indexes 0 to 2 being read from each.
                for (int i = 0; i < 3; i++)
                {
                    questInfoObject.Script.AddQuestCondition(
                        qc.QuestConditions[i].IsConditionTrue(),
                        qc.Quest.QuestDescription.Conditions[i].GetDescription(),
                        (qc.Quest.QuestDescription.Conditions[i] is ICountableQuestCondition) ? (qc.Quest.QuestDescription.Conditions[i] as ICountableQuestCondition).GetCount() : 1,
                        qc.Quest.States[i].Number,
                        qc.Quest.QuestDescription.Conditions[i].GetCompleteForMoney(),
                        (stateScreen =>
                        {
                        })
                    );
                }

                // Closing the popup itself also flips the flag, so the next button press builds a
                // new popup instead of trying to remove the one already gone. Trace: press sets it
                // true, dismiss sets it false, next press creates again.
                questInfoObject.Script.Dismissed += (sender) =>
                {
                    root1.removeElement(questInfoObject.Script.GetRootElement());

                    questInfoShowFlag = !questInfoShowFlag;
                };
            }
            else
            {
                root1.removeElement(questInfoObject.Script.GetRootElement());
            }
            questInfoShowFlag = !questInfoShowFlag;
        }
        posy += (buttonHeight + rowGap);

        //quest panel
        if (GUI.Button(new Rect(posx, posy, buttonWidth, buttonHeight), "iGUISmartPrefab_QuestsPanel"))
        {
            if (!panelShowFlag)
            {
                questsPanel = SmartPrefab<iGUISmartPrefab_QuestsPanel>.Create(root1);

                // Collects three controllers, each on its own UPQuest, all initialized against the
                // same upuser profile.
                var api_questobj_list = new List<QuestController>();

                MainTimer.InitTimer(DateTime.Now);

                var upuser = new UPUser("123");

                //1
                var quest = CatalogManager.Shared.QuestsCatalogManager.GetQuest("quest.qFishingRareSpecies");
                var upquest = new UPQuest(quest);

                var qc = new QuestController((quester) =>
                {
                },
                (quester) =>
                {
                },
                upquest);
                qc.Init(upuser.Profile);

                // The first quest keeps whatever states UPQuest gave it, unlike the two after it.
                api_questobj_list.Add(qc);

                //2
                quest = CatalogManager.Shared.QuestsCatalogManager.GetQuest("quest.qEconomicLongTrip");
                upquest = new UPQuest(quest);

                qc = new QuestController((quester) =>
                {
                },
                (quester) =>
                {
                },
                upquest);
                qc.Init(upuser.Profile);

                // These states are set after Init, so they are in place by the time the loop reads
                // ResolvedQuestConditionsCount.
                upquest.States[0].Number = 1; //set available level
                upquest.States[1].Number = 15000; //set quest complete value

                api_questobj_list.Add(qc);

                //3
                quest = CatalogManager.Shared.QuestsCatalogManager.GetQuest("quest.qFishingLootTreasure");
                upquest = new UPQuest(quest);

                qc = new QuestController((quester) =>
                {
                },
                (quester) =>
                {
                },
                upquest);
                qc.Init(upuser.Profile);

                upquest.States[0].Number = 20; //set available level
                upquest.States[1].Number = 1; //set quest complete value

                api_questobj_list.Add(qc);

                // Each entry gets the quest id, picture, total condition count and resolved count,
                // and its selection callback only logs the id.
                foreach (var item in api_questobj_list)
                {
                    questsPanel.Script.AddQuest(
                        item.Quest.QuestDescription.XmlModel.id,
                        item.Quest.QuestDescription.XmlModel.Picture,
                        item.QuestConditions.Count, item.ResolvedQuestConditionsCount,
                        (questID =>
                        {
                            LOG.Debug("quest selected: " + questID);
                        }), showFlag);
                }
            }
            else
            {
                root1.removeElement(questsPanel.Script.GetRootElement());
            }
            panelShowFlag = !panelShowFlag;
        }
        posy += (buttonHeight + rowGap);

        //quest question image
        if (GUI.Button(new Rect(posx, posy, buttonWidth, buttonHeight), "iGUISmartPrefab_QuestObject"))
        {
            if (!panelObjectShowFlag)
            {
                questsPanelObject = SmartPrefab<iGUISmartPrefab_QuestObject>.Create(root1);

                var quest = CatalogManager.Shared.QuestsCatalogManager.GetQuest("quest.qEconomicSiteTropicalLake");
                var upquest = new UPQuest(quest);

                MainTimer.InitTimer(DateTime.Now);

                var upuser = new UPUser("123");

                var qc = new QuestController((quester) =>
                {
                },
                (quester) =>
                {
                },
                upquest);
                qc.Init(upuser.Profile);

                upquest.States[0].Number = 1; //set available level
                upquest.States[1].Number = 20; //set quest complete value

                // Shows the quest picture next to its total and resolved condition counts.
                questsPanelObject.Script.SetQuestInfo(qc.Quest.QuestDescription.XmlModel.Picture, qc.QuestConditions.Count, qc.ResolvedQuestConditionsCount);
            }
            else
            {
                root1.removeElement(questsPanelObject.Script.GetRootElement());
            }
            panelObjectShowFlag = !panelObjectShowFlag;
        }
        posy += (buttonHeight + rowGap);
    }
}
