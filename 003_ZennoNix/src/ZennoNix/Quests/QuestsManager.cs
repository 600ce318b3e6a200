using System;
using System.Collections.Generic;

using IxleNor;
using log4net;
using ZennoNix.Catalog;
using ZennoNix.UserProfile;

namespace ZennoNix.Quests
{
	/// <summary>
	/// Keeps, for one session, a QuestController for each quest the profile has begun and a
	/// PotentialQuestController for each catalog quest neither begun nor completed. Quests whose
	/// triggers fired and quests whose conditions all hold wait here, in the order they came, until
	/// a scene's QuestLogicHelper begins them or shows their prize. Init runs once the profile is
	/// set; Reset on logout.
	/// </summary>
	public class QuestsManager
	{
		private static QuestsManager _instance;
		private static ILog LOG = LogManager.GetLogger(typeof(QuestsManager));

		private readonly List<QuestController> m_questControllers = new List<QuestController>();
		private readonly List<PotentialQuestController> m_potentialQuestControllers = new List<PotentialQuestController>();
		private readonly List<Quest> m_newQuests = new List<Quest>();
		private readonly List<QuestController> m_completedQuests = new List<QuestController>();

		/// <summary>
		/// Raised when a condition of a begun quest changes its progress or becomes true.
		/// </summary>
		public event Action<QuestController> QuestUpdated;

		public static QuestsManager SharedInstance
		{
			get
			{
				return _instance ?? (_instance = new QuestsManager());
			}
		}

		/// <summary>
		/// Builds the controllers from the profile set in UserProfileManager. Potential quests whose
		/// triggers already hold (a level trigger at level 1, for example) are queued at once.
		/// </summary>
		public void Init()
		{
			LOG.Debug("QuestsManager Init");
			Reset();

			UPProfile profile = GameObjectGameSingleton<UserProfileManager>.GetInstance().GetProfile().Profile;

			foreach (UPQuest quest in GameObjectGameSingleton<UserProfileManager>.GetInstance().Quests.GetCurrentQuests())
			{
				AddQuestController(quest, profile);
			}

			foreach (Quest quest in CatalogManager.Shared.QuestsCatalogManager.GetAllQuests())
			{
				string id = quest.XmlModel.id;
				if (profile.Quests.IsObjectExists(id) || profile.QuestsCompleted.IsObjectExists(id))
				{
					continue;
				}

				// Added before Init, because Init may report the quest ready and remove it again.
				var potentialQuest = new PotentialQuestController(PotentialQuestReady, quest);
				m_potentialQuestControllers.Add(potentialQuest);
				potentialQuest.Init(profile);
			}
		}

		/// <summary>
		/// Unsubscribes every trigger and condition from the game events and forgets all quests.
		/// </summary>
		public void Reset()
		{
			LOG.Debug("QuestsManager Reset");
			foreach (var questController in m_questControllers)
			{
				questController.Reset();
			}
			foreach (var potentialQuest in m_potentialQuestControllers)
			{
				potentialQuest.Reset();
			}
			m_questControllers.Clear();
			m_potentialQuestControllers.Clear();
			m_newQuests.Clear();
			m_completedQuests.Clear();
		}

		/// <summary>
		/// Begun quests, including completed ones whose prize has not been shown yet.
		/// </summary>
		public QuestController[] GetCurrentQuests()
		{
			return m_questControllers.ToArray();
		}

		public QuestController GetCurrentQuest(string questID)
		{
			return m_questControllers.Find(item => item.Quest.QuestDescription.XmlModel.id == questID);
		}

		public bool IsNewQuestsAvailable
		{
			get { return m_newQuests.Count > 0; }
		}

		public bool IsNewCompletedQuestsAvailable
		{
			get { return m_completedQuests.Count > 0; }
		}

		/// <summary>
		/// Takes the first quest whose triggers fired. The caller begins it with BeginQuest, or
		/// completes it with CompletePopupQuest once a popup quest has been shown.
		/// </summary>
		public Quest GetNewQuest()
		{
			Debug.Assert(m_newQuests.Count > 0, "There is no new quest to begin");
			Quest quest = m_newQuests[0];
			m_newQuests.RemoveAt(0);
			return quest;
		}

		/// <summary>
		/// Puts the quest into the profile (this saves) and follows its conditions. A quest whose
		/// conditions already hold is queued as completed right away.
		/// </summary>
		public QuestController BeginQuest(Quest quest)
		{
			LOG.Debug("BeginQuest: " + quest.XmlModel.id);
			Debug.Assert(!quest.XmlModel.IsPopup, "A popup quest has no conditions to follow: " + quest.XmlModel.id);

			UPQuest newQuest = GameObjectGameSingleton<UserProfileManager>.GetInstance().Quests.PutNewQuest(quest);
			return AddQuestController(newQuest, GameObjectGameSingleton<UserProfileManager>.GetInstance().GetProfile().Profile);
		}

		/// <summary>
		/// A popup quest is done once it has been shown: it is recorded as completed, so it is not
		/// shown again and the quests waiting for it can begin.
		/// </summary>
		public void CompletePopupQuest(Quest quest)
		{
			LOG.Debug("CompletePopupQuest: " + quest.XmlModel.id);
			GameObjectGameSingleton<UserProfileManager>.GetInstance().Quests.CompleteQuest(new UPQuest(quest));
		}

		/// <summary>
		/// Takes the first completed quest whose prize has not been shown.
		/// </summary>
		public QuestController GetCompletedQuest()
		{
			Debug.Assert(m_completedQuests.Count > 0, "There is no completed quest");
			QuestController questController = m_completedQuests[0];
			m_completedQuests.RemoveAt(0);
			return questController;
		}

		/// <summary>
		/// Moves the quest to the profile's completed quests and gives its reward (this saves).
		/// </summary>
		public void CompleteQuest(QuestController questController)
		{
			LOG.Debug("CompleteQuest: " + questController.Quest.QuestDescription.XmlModel.id);
			m_questControllers.Remove(questController);
			GameObjectGameSingleton<UserProfileManager>.GetInstance().Quests.CompleteQuest(questController.Quest);
		}

		private QuestController AddQuestController(UPQuest quest, UPProfile profile)
		{
			// Added before Init, because Init reports a quest whose conditions already hold.
			var questController = new QuestController(QuestCompleted, QuestControllerUpdated, quest);
			m_questControllers.Add(questController);
			questController.Init(profile);
			return questController;
		}

		private void PotentialQuestReady(PotentialQuestController potentialQuest)
		{
			LOG.Debug("PotentialQuestReady: " + potentialQuest.Quest.XmlModel.id);
			// Event triggers are true only while they report, so the quest is queued now.
			potentialQuest.Reset();
			m_potentialQuestControllers.Remove(potentialQuest);
			m_newQuests.Add(potentialQuest.Quest);
		}

		private void QuestCompleted(QuestController questController)
		{
			LOG.Debug("QuestCompleted: " + questController.Quest.QuestDescription.XmlModel.id);
			// The controller drops its callbacks once completed, so its conditions must stop
			// listening before any of them can change again.
			questController.Reset();
			m_completedQuests.Add(questController);
		}

		private void QuestControllerUpdated(QuestController questController)
		{
			if (QuestUpdated != null)
			{
				QuestUpdated(questController);
			}
		}
	}
}
