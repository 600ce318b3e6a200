using System;
using iGUI;
using IxleNor;
using ZennoNix;
using ZennoNix.Catalog;
using ZennoNix.FBDialogs;
using ZennoNix.Quests;

/// <summary>
/// Connects the session's QuestsManager to one scene's quests panel and quest popups: it shows the
/// begun quests, begins the quests whose triggers fired and shows the prize of completed ones.
/// The director polls IsNewCompletedQuestsAvailable and IsNewQuestsAvailable while no dialog is
/// open; m_id only labels log lines.
/// </summary>
public class QuestLogicHelper
{
	private static log4net.ILog LOG = log4net.LogManager.GetLogger(typeof(QuestLogicHelper));
	private QuestGUIDirector m_guiDirector;
	private string m_id;

	/// <summary>
	/// Occurs when a quest was added to the panel or its progress changed.
	/// </summary>
	public event Action QuestsPanelChanged;

	public QuestLogicHelper(string id)
	{
		m_id = id;
		LOG.Debug("QuestLogicHelper started: " + m_id);
	}

	public void SetGUIDirector(QuestGUIDirector guiDirector)
	{
		// The director may be set only once; a second call would subscribe the handlers twice.
		Debug.Assert(guiDirector != null && m_guiDirector == null);

		m_guiDirector = guiDirector;
		m_guiDirector.QuestSelected += OnQuestSelected;
		QuestsManager.SharedInstance.QuestUpdated += QuestUpdated;
	}

	/// <summary>
	/// Stops following the quests manager, which outlives the scene.
	/// </summary>
	public void Reset()
	{
		QuestsManager.SharedInstance.QuestUpdated -= QuestUpdated;
	}

	public void ShowUserCurrentQuestsOnPanel()
	{
		Debug.Assert(m_guiDirector != null);
		foreach (QuestController questController in QuestsManager.SharedInstance.GetCurrentQuests())
		{
			Quest quest = questController.Quest.QuestDescription;
			m_guiDirector.AddQuest(quest.XmlModel.id, quest.XmlModel.Picture, questController.QuestConditions.Count, questController.ResolvedQuestConditionsCount, false);
		}
	}

	public bool IsNewCompletedQuestsAvailable()
	{
		return QuestsManager.SharedInstance.IsNewCompletedQuestsAvailable;
	}

	public bool IsNewQuestsAvailable()
	{
		return QuestsManager.SharedInstance.IsNewQuestsAvailable;
	}

	/// <summary>
	/// A popup quest is shown as an information page and completed when it is closed. Any other
	/// quest is put into the profile, added to the panel and shown with its conditions.
	/// </summary>
	public void BeginNewQuest()
	{
		Debug.Assert(m_guiDirector != null);

		Quest quest = QuestsManager.SharedInstance.GetNewQuest();
		LOG.Debug("QuestLogicHelper(" + m_id + "):BeginNewQuest " + quest.XmlModel.id);

		if (quest.XmlModel.IsPopup)
		{
			m_guiDirector.ShowPopupQuest(quest.XmlModel.Name, quest.XmlModel.Description, quest.XmlModel.Picture, () =>
			{
				QuestsManager.SharedInstance.CompletePopupQuest(quest);
			});
			return;
		}

		QuestController questController = QuestsManager.SharedInstance.BeginQuest(quest);
		m_guiDirector.AddQuest(quest.XmlModel.id, quest.XmlModel.Picture, questController.QuestConditions.Count, questController.ResolvedQuestConditionsCount, true);
		ShowQuestInfo(questController, true);

		if (QuestsPanelChanged != null)
			QuestsPanelChanged();
	}

	/// <summary>
	/// The reward is given before the prize is shown, so closing the prize in any way keeps it;
	/// a successful share adds the sharing reward.
	/// </summary>
	public void ShowCompletedQuestPrize()
	{
		Debug.Assert(m_guiDirector != null);

		QuestController questController = QuestsManager.SharedInstance.GetCompletedQuest();
		Quest quest = questController.Quest.QuestDescription;
		LOG.Debug("QuestLogicHelper(" + m_id + "):ShowCompletedQuestPrize " + quest.XmlModel.id);

		m_guiDirector.RemoveQuest(quest.XmlModel.id);
		QuestsManager.SharedInstance.CompleteQuest(questController);

		m_guiDirector.ShowQuestPrize(quest.XmlModel.Description, quest.Reward, () =>
		{
			// Guests cannot share, so the prize stays open and unchanged.
			if (GameObjectGameSingleton<UserSessionManager>.GetInstance().IsUserAGuest())
			{
				m_guiDirector.ShowNotFBAlert();
			}
			else
			{
				// Disabled while sharing so the player cannot share twice; each callback below
				// enables it again or closes it.
				m_guiDirector.DisableQuestPrize();
				ShareingHelper.ShareQuestReward(quest, () =>
				{
					GameObjectGameSingleton<UserProfileManager>.GetInstance().Resource.ReceiveSharingReward();
					m_guiDirector.EnableQuestPrize();
					m_guiDirector.HideQuestPrize();
				}, () =>
				{
					m_guiDirector.EnableQuestPrize();
				}, (error) =>
				{
					LOG.Error("Quest reward sharing error: " + error);
					m_guiDirector.EnableQuestPrize();
					m_guiDirector.m_messagesGUI.ShowFBSharingFailedAlert();
				});
			}
		});
	}

	private void OnQuestSelected(string questID)
	{
		QuestController questController = QuestsManager.SharedInstance.GetCurrentQuest(questID);
		if (questController == null)
		{
			return;
		}
		m_guiDirector.ClearQuestHint(questID);
		ShowQuestInfo(questController, false);
	}

	/// <summary>
	/// One row per condition, in catalog order, each with its progress and, while unfinished, the
	/// price to skip it.
	/// </summary>
	private void ShowQuestInfo(QuestController questController, bool isNewQuest)
	{
		m_guiDirector.ShowQuestInfo(questController.Quest.QuestDescription.XmlModel.Name, isNewQuest);

		for (int i = 0; i < questController.QuestConditions.Count; i++)
		{
			// Copied for the lambda, which runs after the loop has moved on.
			int conditionIndex = i;
			IQuestCondition condition = questController.Quest.QuestDescription.Conditions[i];
			m_guiDirector.AddQuestCondition(
				questController.QuestConditions[i].IsConditionTrue(),
				condition.GetDescription(),
				GetConditionCount(condition),
				questController.Quest.States[i].Number,
				condition.GetCompleteForMoney(),
				() =>
				{
					SkipQuestConditionForMoney(questController, conditionIndex);
				});
		}
	}

	/// <summary>
	/// The money is taken after the condition is marked done, so the save that takes it also
	/// stores the condition's new state.
	/// </summary>
	private void SkipQuestConditionForMoney(QuestController questController, int conditionIndex)
	{
		IQuestCondition condition = questController.Quest.QuestDescription.Conditions[conditionIndex];
		IQuestConditionController conditionController = questController.QuestConditions[conditionIndex];
		if (conditionController.IsConditionTrue())
		{
			return;
		}

		int price = condition.GetCompleteForMoney().Value;
		if (!GameObjectGameSingleton<UserProfileManager>.GetInstance().Resource.HaveEnoughMoneyOrCoins(price, Currency.Money))
		{
			GameObjectSceneSingleton<ResourceSpendController>.GetInstance().HandleNotEnoughMoney(true);
			return;
		}

		LOG.Debug("QuestLogicHelper(" + m_id + "):SkipQuestConditionForMoney " + questController.Quest.QuestDescription.XmlModel.id + "/" + conditionIndex);
		conditionController.SkipForMoney();
		GameObjectGameSingleton<UserProfileManager>.GetInstance().Quests.ReduceMoneyForSkippingQuestCondition(condition);

		m_guiDirector.SetQuestConditionState(conditionIndex, conditionController.IsConditionTrue(), GetConditionCount(condition), questController.Quest.States[conditionIndex].Number);
	}

	private void QuestUpdated(QuestController questController)
	{
		m_guiDirector.UpdateQuestProgress(questController.Quest.QuestDescription.XmlModel.id, questController.ResolvedQuestConditionsCount);

		if (QuestsPanelChanged != null)
			QuestsPanelChanged();
	}

	/// <summary>
	/// A condition without a count is done once, so it counts as 1.
	/// </summary>
	private static int GetConditionCount(IQuestCondition condition)
	{
		return (condition is ICountableQuestCondition) ? (condition as ICountableQuestCondition).GetCount() : 1;
	}
}
