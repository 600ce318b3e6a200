/*
 * Shows the side list of active quests. Each quest is a QuestModel stored in m_questObjects by ID
 * and also handed to iGUIScrollContainerHelper. The helper maps the models onto the two reusable
 * views from CreateQuestViews and drives the up and down buttons through delegates. Add, remove,
 * progress and hint calls change the model first and then ask the helper to add, remove or redraw
 * it. Adding a new quest or marking one New or Updated also scrolls to it. After each add or
 * remove, the left and right toggle buttons and the hit area are updated to match the quest count.
 */
using UnityEngine;
using iGUI;
using System;
using System.Collections.Generic;
using log4net;
using ZennoNix.Catalog.XMLModel;

public class iGUISmartPrefab_QuestsPanel : SmartObjectBase
{
	private static ILog LOG = LogManager.GetLogger(typeof(iGUISmartPrefab_QuestsPanel));

	/// <summary>
	/// Holds one quest's data apart from any view, so the helper can bind whichever view is free to
	/// it while scrolling.
	/// </summary>
	class QuestModel
	{
		public string questID { get; set; }
		public Asset picture { get; set; }
		public int qcCount { get; set; }
		public int resolvedQCCount { get; set; }
		public Action<string> questSelected { get; set; }
		public iGUISmartPrefab_QuestObject.Hint hint { get; set; }

		/// <summary>
		/// Plays the click sound, then passes the quest ID to the callback given in AddQuest.
		/// </summary>
		public void OnQuestSelected()
		{
			AudioManager.GetInstance().PlaySound(AudioManager.Effects.ButtonClick);
			questSelected(questID);
		}
	};

	const int _distanceBetweenQuests = 10;

	//unity editable fields
	// ReSharper disable InconsistentNaming
	#region Unity editable fields
	[HideInInspector]
	public iGUIContainer questsContainer = null;
	[HideInInspector]
	public iGUIContainer questDownButtonContainer = null;
	[HideInInspector]
	public iGUIContainer questUpButtonContainer = null;
	[HideInInspector]
	public iGUIButton questDownButton = null;
	[HideInInspector]
	public iGUIButton questUpButton = null;
	[HideInInspector]
	public iGUIButton questLeftButton = null;
	[HideInInspector]
	public iGUIButton questRightButton = null;
	[HideInInspector]
	public iGUIContainer questsSW = null;
	[HideInInspector]
	public iGUIContainer hitAreaContainer = null;
	#endregion
	
	private Dictionary<string, QuestModel> m_questObjects;
	private bool m_visibility;
	private iGUIScrollContainerHelper<QuestModel, SmartPrefab<iGUISmartPrefab_QuestObject>> m_scrollContainerHelper;

	public event Action VisibilityButtonClicked;

	#region IDialog implementation
	public iGUI.iGUIElement GetRootElement()
	{
		return questsContainer;
	}
	#endregion

	protected override void Init()
	{
		// The first delegate binds a model to a view and the second unbinds a view the helper
		// stops using. The remaining four forward the helper's show state and passive state to the
		// up and down buttons.
		m_scrollContainerHelper = new iGUIScrollContainerHelper<QuestModel, SmartPrefab<iGUISmartPrefab_QuestObject>>(
			CreateQuestViews(),
			delegate (QuestModel model, SmartPrefab<iGUISmartPrefab_QuestObject> view) {
				LOG.Debug("setViewDataFunc: " + model.questID);
				view.GuiElement.enabled = true;
				view.Script.SetQuestInfo(model.picture, model.qcCount, model.resolvedQCCount);
				view.Script.SetHint(model.hint);
				// The closure captures the model, so the click keeps reporting that model's ID
				// after later progress or hint changes.
				view.Script.SetButtonClickCallbeck(delegate() {
					model.OnQuestSelected();
				});
			},
			delegate (SmartPrefab<iGUISmartPrefab_QuestObject> view) {
				LOG.Debug("hideViewDataFunc");
				view.Script.SetButtonClickCallbeck(null);
				view.GuiElement.enabled = false;
			},
			delegate(bool visible)
			{
				questUpButton.enabled = visible;
			},
			delegate(bool visible)
			{
				questDownButton.enabled = visible;
			},
			delegate(bool passive)
			{
				questUpButton.passive = passive;
			},
			delegate(bool passive)
			{
				questDownButton.passive = passive;
			});

		m_questObjects = new Dictionary<string, QuestModel>();
		m_visibility = true;

		questUpButton.clickCallback += ((iGUIElement caller) => {
			m_scrollContainerHelper.ScrollUp();
		});
		questDownButton.clickCallback += ((iGUIElement caller) => {
			m_scrollContainerHelper.ScrollDown();
		});
		questLeftButton.clickCallback += OnVisibilityButtonClick;
		questRightButton.clickCallback += OnVisibilityButtonClick;
	}

	void OnVisibilityButtonClick(iGUIElement caller)
	{
		if (VisibilityButtonClicked != null)
			VisibilityButtonClicked();
	}

	private void UpdateShowHideButtonsVisibility()
	{
		// With no quests both toggles are hidden. Otherwise exactly one is shown: left while the
		// list is visible, right while it is slid away.
		if (m_questObjects.Count > 0)
		{
			if (m_visibility)
			{
				questLeftButton.enabled = true;
				questRightButton.enabled = false;
			}
			else
			{
				questLeftButton.enabled = false;
				questRightButton.enabled = true;
			}
		}
		else
		{
			questLeftButton.enabled = false;
			questRightButton.enabled = false;
		}
	}

	private SmartPrefab<iGUISmartPrefab_QuestObject>[] CreateQuestViews()
	{
		List<SmartPrefab<iGUISmartPrefab_QuestObject>> questViews = new List<SmartPrefab<iGUISmartPrefab_QuestObject>>();

		// Only two views are ever created; the helper reuses them for any number of quests.
		int numberOfItems = 2;
		for (int i = 0; i < numberOfItems; i ++)
		{
			SmartPrefab<iGUISmartPrefab_QuestObject> view = SmartPrefab<iGUISmartPrefab_QuestObject>.Create(questsSW);
			questViews.Add(view);
			// GetPositionFromGizmo lays out numberOfItems slots in questsSW and [i] picks this
			// view's slot. x is then zeroed before the rect is applied.
			Rect pos = GUIHelper.GetPositionFromGizmo(questsSW, view.GuiElement, numberOfItems, _distanceBetweenQuests, false, false)[i];
			pos.x = 0;
			view.GuiElement.setPositionAndSize(pos);
		}
		return questViews.ToArray();
	}

	private void UpdateHitArea()
	{
		// Two or more quests fill both view slots, so the hit area spans the full container. One
		// quest gets half the height starting at the origin, and none collapses it to zero size.
		if (m_questObjects.Count > 1)
		{
			hitAreaContainer.setPositionAndSize(new Rect(0f, 0f, 1f, 1f));
		}
		else if (m_questObjects.Count > 0)
		{
			hitAreaContainer.setPositionAndSize(new Rect(0f, 0f, 1f, .5f));
		}
		else
		{
			hitAreaContainer.setPositionAndSize(new Rect(0f, 0f, 0f, 0f));
		}
	}

	//============================================================

	public void AddQuest(string questID, Asset picture, int qcCount, int resolvedQCCount, Action<string> questSelected, bool isNewQuest)
	{
		// Duplicate IDs are asserted against; the Dictionary.Add that follows also throws
		// ArgumentException on a repeated key.
		IxleNor.Debug.Assert(!m_questObjects.ContainsKey(questID), "A quest can not be added to panel twice: " + questID);
		LOG.Debug("QuestsPanel:AddQuest: " + questID);

		var model = new QuestModel { questID = questID, picture = picture, qcCount = qcCount, resolvedQCCount = resolvedQCCount, questSelected = questSelected, hint = isNewQuest ? iGUISmartPrefab_QuestObject.Hint.New : iGUISmartPrefab_QuestObject.Hint.None };
		m_questObjects.Add(questID, model);
		m_scrollContainerHelper.AddElement(model);

		if (isNewQuest)
		{
			m_scrollContainerHelper.ScrollTo(model);
		}

		UpdateShowHideButtonsVisibility();
		UpdateHitArea();
	}

	public void RemoveQuest(string questID)
	{
		IxleNor.Debug.Assert(m_questObjects.ContainsKey(questID), "Trying to remove not existing quest: " + questID);
		LOG.Debug("QuestsPanel:RemoveQuest: " + questID);

		// The helper is given the model before the dictionary entry is removed, because the lookup
		// needs the entry to still exist.
		m_scrollContainerHelper.RemoveElement(m_questObjects[questID]);
		m_questObjects.Remove(questID);

		UpdateShowHideButtonsVisibility();
		UpdateHitArea();
	}

	public void UpdateQuestProgress(string questID, int resolvedQCCount)
	{
		IxleNor.Debug.Assert(m_questObjects.ContainsKey(questID), "Trying to update progress of not existing quest: " + questID);
		LOG.Debug("QuestsPanel:UpdateQuestProgress: " + questID);

		// The model is updated first, and UpdateView then redraws it from that model.
		m_questObjects[questID].resolvedQCCount = resolvedQCCount;
		m_scrollContainerHelper.UpdateView(m_questObjects[questID]);
	}

	public void SetQuestHint(string questID, iGUISmartPrefab_QuestObject.Hint hint)
	{
		IxleNor.Debug.Assert(m_questObjects.ContainsKey(questID), "Trying to set hint of not existing quest: " + questID);
		LOG.Debug("QuestsPanel:SetQuestHint: " + questID + ", " + hint);

		m_questObjects[questID].hint = hint;
		m_scrollContainerHelper.UpdateView(m_questObjects[questID]);

		// Only New and Updated scroll the list to the quest; None just redraws it.
		if (hint == iGUISmartPrefab_QuestObject.Hint.New || hint == iGUISmartPrefab_QuestObject.Hint.Updated)
		{
			m_scrollContainerHelper.ScrollTo(m_questObjects[questID]);
		}
	}

	public bool Visibility
	{
		get
		{
			return m_visibility;
		}
		set
		{
			LOG.Debug("ChangeVisibility, from " + m_visibility + " to " + value);
			// The call is ignored when the value is unchanged or there are no quests. In that case
			// m_visibility stays as it was and the container does not move.
			if (m_visibility == value || m_questObjects.Count == 0) return;
			m_visibility = value;

			Rect rect = questsContainer.rect;
			// y is fixed at 0.5. Hiding sets x to minus the container's own width, and showing
			// returns x to 0.
			rect.y = 0.5f;

			if (m_visibility)
			{
				rect.x = 0;
				questsSW.enabled = true;
				questLeftButton.enabled = true;
				questRightButton.enabled = false;
			} else 
			{
				rect.x = -questsContainer.rect.width;
				questsSW.enabled = false;
				questLeftButton.enabled = false;
				questRightButton.enabled = true;
			}

			questsContainer.moveTo(rect, 0);
		}
	}
}
