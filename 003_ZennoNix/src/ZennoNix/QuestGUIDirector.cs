using System;
using iGUI;
using IxleNor;
using ZennoNix.Catalog;
using ZennoNix.Common;

namespace ZennoNix
{
	/// <summary>
	/// Drives the quests panel and the quest popups: the quest details with its conditions, the
	/// completed quest's prize and the information page of a popup quest. Without a panel (the
	/// fishing scene in a tournament) the panel calls do nothing.
	/// </summary>
	public class QuestGUIDirector
	{
		/// <summary>
		/// Occurs when a quest on the panel was clicked. The parameter is the quest ID.
		/// </summary>
		public event Action<string> QuestSelected;

		private IDialogDisplay m_dialogDisplay;
		private SmartPrefab<iGUISmartPrefab_QuestsPanel> m_questsPanel;
		public MessagesGUIContainer m_messagesGUI;

		private CachedWindowController<iGUISmartPrefab_QuestInfo3Popup> questInfoScreen;
		private CachedWindowController<iGUISmartPrefab_QuestCompletePopup> prizeScreen;
		private CachedWindowController<iGUISmartPrefab_InformationPopup> popupQuestScreen;

		private Action m_prizeShared;
		private Action m_popupQuestClosed;

		public QuestGUIDirector(IDialogDisplay dialogDisplay, SmartPrefab<iGUISmartPrefab_QuestsPanel> questsPanel, MessagesGUIContainer messagesGUI)
		{
			Debug.Assert(dialogDisplay != null);
			m_dialogDisplay = dialogDisplay;
			m_questsPanel = questsPanel;
			m_messagesGUI = messagesGUI;

			Init();
		}

		public QuestGUIDirector(IDialogDisplay dialogDisplay, MessagesGUIContainer messagesGUI)
			: this(dialogDisplay, null, messagesGUI)
		{
		}

		void Init()
		{
			// The screens are built once and their events wired once; each show only sets the
			// callback that the events call.
			questInfoScreen = new CachedWindowController<iGUISmartPrefab_QuestInfo3Popup>(m_dialogDisplay);

			prizeScreen = new CachedWindowController<iGUISmartPrefab_QuestCompletePopup>(m_dialogDisplay);
			// The cross hides the prize by itself; sharing leaves hiding to the caller.
			prizeScreen.Dialog.ShareButtonClicked += (dialog) =>
			{
				if (m_prizeShared != null)
				{
					m_prizeShared();
				}
			};

			popupQuestScreen = new CachedWindowController<iGUISmartPrefab_InformationPopup>(m_dialogDisplay);
			// The cross hides the page by itself; the continue button does not, so it hides it
			// here. Either one closes the page.
			popupQuestScreen.Dialog.Dismissed += (dialog) =>
			{
				OnPopupQuestClosed();
			};
			popupQuestScreen.Dialog.ButtonClicked += (dialog) =>
			{
				popupQuestScreen.Hide();
				OnPopupQuestClosed();
			};
		}

		private void OnPopupQuestClosed()
		{
			// Cleared before the call, so the callback runs once even if it shows the page again.
			Action closed = m_popupQuestClosed;
			m_popupQuestClosed = null;
			if (closed != null)
			{
				closed();
			}
		}

		public void AddQuest(string questID, Catalog.XMLModel.Asset picture, int qcCount, int resolvedQCCount, bool isNewQuest)
		{
			if (m_questsPanel == null)
			{
				return;
			}
			m_questsPanel.Script.AddQuest(questID, picture, qcCount, resolvedQCCount, OnQuestSelected, isNewQuest);
		}

		public void RemoveQuest(string questID)
		{
			if (m_questsPanel == null)
			{
				return;
			}
			m_questsPanel.Script.RemoveQuest(questID);
		}

		/// <summary>
		/// Shows the new progress and marks the quest as updated.
		/// </summary>
		public void UpdateQuestProgress(string questID, int resolvedQCCount)
		{
			if (m_questsPanel == null)
			{
				return;
			}
			m_questsPanel.Script.UpdateQuestProgress(questID, resolvedQCCount);
			m_questsPanel.Script.SetQuestHint(questID, iGUISmartPrefab_QuestObject.Hint.Updated);
		}

		public void ClearQuestHint(string questID)
		{
			if (m_questsPanel == null)
			{
				return;
			}
			m_questsPanel.Script.SetQuestHint(questID, iGUISmartPrefab_QuestObject.Hint.None);
		}

		private void OnQuestSelected(string questID)
		{
			if (QuestSelected != null)
			{
				QuestSelected(questID);
			}
		}

		/// <summary>
		/// Shows the quest details; conditions are added afterwards with AddQuestCondition, since
		/// showing clears the previous ones. Its buttons only close it.
		/// </summary>
		public void ShowQuestInfo(string questName, bool isNewQuest)
		{
			questInfoScreen.Show();
			if (isNewQuest)
			{
				GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.QuestReceivedPopup);
			}
			questInfoScreen.Dialog.SetQuestInfo(questName);
		}

		public void AddQuestCondition(bool isCompleted, string description, int count, int state, int? completeForMoney, Action completeForMoneyClicked)
		{
			questInfoScreen.Dialog.AddQuestCondition(isCompleted, description, count, state, completeForMoney, (dialog) =>
			{
				completeForMoneyClicked();
			});
		}

		/// <summary>
		/// conditionIndex is the order in which the condition was added.
		/// </summary>
		public void SetQuestConditionState(int conditionIndex, bool isCompleted, int count, int state)
		{
			questInfoScreen.Dialog.SetState(conditionIndex, isCompleted, count, state);
		}

		public void ShowQuestPrize(string description, Reward reward, Action prizeShared)
		{
			m_prizeShared = prizeShared;
			prizeScreen.Show();
			prizeScreen.Dialog.SetStyle(Localization.Translate("IDS_QUEST_COMPLETE_SCREEN_TITLE"), Localization.Translate("IDS_SHARE"), true);
			prizeScreen.Dialog.SetQuestInfo(description, reward);
		}

		public void HideQuestPrize()
		{
			prizeScreen.Hide();
		}

		public void DisableQuestPrize()
		{
			prizeScreen.Dialog.GetRootElement().passive = true;
		}

		public void EnableQuestPrize()
		{
			prizeScreen.Dialog.GetRootElement().passive = false;
		}

		/// <summary>
		/// Shows a popup quest as an information page, as the tutorial shows its pages. closed is
		/// called once, by the cross or by the continue button.
		/// </summary>
		public void ShowPopupQuest(string title, string description, Catalog.XMLModel.Asset picture, Action closed)
		{
			m_popupQuestClosed = closed;
			popupQuestScreen.Show();
			popupQuestScreen.Dialog.SetTitle(title);
			popupQuestScreen.Dialog.SetDescription(description);
			popupQuestScreen.Dialog.SetIcon(picture);
			popupQuestScreen.Dialog.SetButtonLable(Localization.Translate("IDS_CONTINUE"));
		}

		public void ShowNotFBAlert()
		{
			m_messagesGUI.ShowFacebookRequiredDialog();
		}
	}
}
