/*
 * Draws one quest tile: a portrait loaded from an Asset, a progress icon chosen from resolved
 * versus total conditions, and a New or Updated hint badge. SetQuestInfo stores the total before
 * calling SetProgress, because SetProgress divides by it. SetHint switches between the two badge
 * panels, and Init starts the tile with neither shown. Each call to SetButtonClickCallbeck
 * replaces the tile's whole click action.
 */
using UnityEngine;
using ZennoNix.Common;
using iGUI;
using ZennoNix.Catalog.XMLModel;
using System;

public class iGUISmartPrefab_QuestObject : SmartObjectBase, IDialog
{
	//unity editable fields
	// ReSharper disable InconsistentNaming
	#region Unity editable fields
	[HideInInspector]
	public iGUI.iGUIPanel questContainer = null;
	[HideInInspector]
	public iGUIImageProxy imagePortrait = null;
	[HideInInspector]
	public iGUI.iGUIImage imagePorogress = null;
	[HideInInspector]
	public iGUI.iGUIContainer imageSatin = null;
	[HideInInspector]
	public iGUI.iGUIPanel panelHelpBlue = null;
	[HideInInspector]
	public iGUI.iGUILabel labelHelp = null;
	[HideInInspector]
	public iGUI.iGUILabel labelUpdated = null;
	[HideInInspector]
	public iGUI.iGUIPanel panelHelpOrange = null;
	[HideInInspector]
	public iGUI.iGUIButton Button = null;
	#endregion

	private enum QuestProgressValues { PR_0, PR_25, PR_50, PR_75, PR_100 };
	
	public enum Hint { New, Updated, None };

	private int m_qcCount;
	/// <summary>
	/// Icon names in quarter steps, indexed 0 to 4 by the value SetProgress computes.
	/// </summary>
	private string[] _progressIcons = new string[] { "object_quest_progress_0",
													 "object_quest_progress_25",
													 "object_quest_progress_50",
													 "object_quest_progress_75",
													 "object_quest_progress_100" };

	#region IDialog implementation
	public iGUI.iGUIElement GetRootElement()
	{
		return questContainer;
	}

	public void OnShow()
	{

	}

	public void OnHide()
	{

	}
	#endregion

	protected override void Init()
	{
		SetHint(Hint.None);
	}

	//============================================================

	public void SetButtonClickCallbeck(Action callback)
	{
		// Clearing first drops the previous handler, so a reused tile does not also fire the
		// action of the quest it showed before.
		Button.clickCallback = null;
		Button.clickCallback += delegate(iGUIElement sender) {
			callback();
		};
	}

	public void SetProgress(int resolvedQCCount)
	{
		// Integer arithmetic rounds down to whole quarters. For example, 3 of 5 resolved gives 300
		// / 5 = 60, then 60 / 25 = 2, which picks the 50 icon. All resolved gives index 4, and a
		// total of zero shows the full icon.
		int progressIndex = m_qcCount == 0 ? 4 : (100 * resolvedQCCount / m_qcCount / 25);
		imagePorogress.image = Resources.Load(_progressIcons[progressIndex], typeof(Texture2D)) as Texture2D;
	}

	private void SetPicture(Asset picture)
	{
		imagePortrait.LoadImageFromAsset(picture, iGUIImageProxy.AnchorPosition.Center, iGUIImageProxy.ScaleMode.NoScale);
	}

	public void SetQuestInfo(Asset picture, int qcCount, int resolvedQCCount)
	{
		m_qcCount = qcCount;
		SetProgress(resolvedQCCount);
		SetPicture(picture);
	}

	public void SetHint(Hint hint)
	{
		// New shows only the orange panel, Updated shows only the blue one, and None hides both.
		switch (hint)
		{
			case Hint.New:
				panelHelpBlue.setEnabled(false);
				panelHelpOrange.setEnabled(true);
				break;
			case Hint.Updated:
				panelHelpBlue.setEnabled(true);
				panelHelpOrange.setEnabled(false);
				break;
			case Hint.None:
				panelHelpBlue.setEnabled(false);
				panelHelpOrange.setEnabled(false);
				break;
		}
	}
}
