/*
 * Fills a compact lake cell row with a title and an income bonus, and marks the row done or
 * pending by comparing two counts. Init builds the bonus widget once, so SetValues must come after
 * it.
 */
using iGUI;
using UnityEngine;

public class iGUISmartPrefab_ObjLakeCellShortObject : SmartObjectBase
{
	public enum Background
	{
		ViewOnly = 0,
		Available = 1
	}

	[HideInInspector]
	public iGUIPanel objLakeCellObjectPanel;

	[HideInInspector]
	public iGUIContainer gizmoObjResourceIncome;

	[HideInInspector]
	public iGUIImage imageDone;

	[HideInInspector]
	public iGUILabel labelCount;

	[HideInInspector]
	public iGUILabel labelText;

	private SmartPrefab<iGUISmartPrefab_IncomeResourceObject> m_resourceBonus;

	private static Color PANEL_VIEW_ONLY_COLOR = Color.white;

	private static Color PANEL_AVAILABLE_COLOR = new Color(0.3254902f, 0.7921569f, 1f, 1f);

	protected override void Init()
	{
		base.Init();
		m_resourceBonus = SmartPrefab<iGUISmartPrefab_IncomeResourceObject>.Create(gizmoObjResourceIncome);
		// The bonus is placed at x 1 in its container; no width is set here.
		m_resourceBonus.GuiElement.setPosition(new Vector2(1f, 0.5f));
	}

	/// <summary>
	/// A currentCount below totalCount dims the row: text opacity 0.4, shadow alpha 0.3, bonus
	/// disabled and no done image. An equal or greater count shows the row at full strength. For
	/// example, 3 of 5 is dimmed, and 5 of 5 or 6 of 5 is done.
	/// </summary>
	public void SetValues(string title, int currentCount, int totalCount, string bonusAmount, Currency bonusCurrency)
	{
		labelText.label.text = title;
		// Color is a struct, so this is a copy, and it only takes effect when it is written back
		// at the end.
		Color textColor = labelText.shadowColor;
		// The count label is hidden in both branches.
		labelCount.enabled = false;
		m_resourceBonus.Script.SetValue(bonusAmount, bonusCurrency);
		if (currentCount < totalCount)
		{
			imageDone.enabled = false;
			m_resourceBonus.Script.SetDisabledView(true);
			objLakeCellObjectPanel.setColor(PANEL_VIEW_ONLY_COLOR);
			labelText.setOpacity(0.4f);
			textColor.a = 0.3f;
		}
		else
		{
			imageDone.enabled = true;
			m_resourceBonus.GuiElement.opacity = 1f;
			m_resourceBonus.Script.SetDisabledView(false);
			objLakeCellObjectPanel.setColor(PANEL_AVAILABLE_COLOR);
			labelText.setOpacity(1f);
			textColor.a = 1f;
		}
		labelText.shadowColor = textColor;
	}
}
