using System;
using System.Collections.Generic;
using UnityEngine;
using iGUI;

/// <summary>
/// A popup with a column of rows, labels and buttons, pointing at the element it was opened for.
/// It is made by PopupBase.Create, filled with AddLabel and AddButton, sized by AutoSize and then
/// placed by SetPosition; Dismiss closes it.
/// </summary>
public class iGUISmartPrefab_ActionSheet : PopupBase
{
	private const float _rowHeight = 32f;
	private const float _distanceBetweenRows = 6f;
	private const float _padding = 12f;
	private const float _arrowXOffset = 12f;
	private const float _arrowYOffset = 12f;

	private static readonly Vector2 _topBottomArrowSize = new Vector2(28f, 14f);
	private static readonly Vector2 _leftRightArrowSize = new Vector2(14f, 28f);

	[HideInInspector]
	public iGUIContainer actionSheetContainer;
	[HideInInspector]
	public iGUIPanel actionSheetPanel;
	[HideInInspector]
	public iGUIContainer rowsContainer;
	[HideInInspector]
	public iGUIImage pointerLeft;
	[HideInInspector]
	public iGUIImage pointerRight;
	[HideInInspector]
	public iGUIImage pointerUp;
	[HideInInspector]
	public iGUIImage pointerDown;

	/// <summary>
	/// The rows in the order they were added, top first.
	/// </summary>
	private readonly List<SmartPrefab> m_rows = new List<SmartPrefab>();

	protected override void BindComponents(out iGUIContainer popup,
	                                       out iGUIImage pointerLeft,
	                                       out iGUIImage pointerRight,
	                                       out iGUIImage pointerUp,
	                                       out iGUIImage pointerDown,
	                                       out iGUIPanel panel,
	                                       out Vector2 topBottomArrowSize,
	                                       out float topBottomArrowXOffset,
	                                       out Vector2 leftRightArrowSize,
	                                       out float leftRightArrowYOffset)
	{
		popup = actionSheetContainer;
		pointerLeft = this.pointerLeft;
		pointerRight = this.pointerRight;
		pointerUp = this.pointerUp;
		pointerDown = this.pointerDown;
		panel = actionSheetPanel;
		topBottomArrowSize = _topBottomArrowSize;
		topBottomArrowXOffset = _arrowXOffset;
		leftRightArrowSize = _leftRightArrowSize;
		leftRightArrowYOffset = _arrowYOffset;
	}

	public void AddLabel(string text)
	{
		SmartPrefab<iGUISmartPrefab_Label> label = SmartPrefab<iGUISmartPrefab_Label>.Create(rowsContainer);
		label.Script.SetLabel(text);
		m_rows.Add(label);
	}

	/// <summary>
	/// A button that is not enabled is still shown but takes no clicks. The action runs as it is;
	/// callers dismiss the sheet from it when it should close.
	/// </summary>
	public void AddButton(string text, bool enabled, Action clickAction)
	{
		SmartPrefab<iGUISmartPrefab_ButtonPopupYellowObject> button = SmartPrefab<iGUISmartPrefab_ButtonPopupYellowObject>.Create(rowsContainer);
		button.Script.SetLabel(text);
		button.Script.SetClickAction(clickAction);
		button.Script.Button.passive = !enabled;
		m_rows.Add(button);
	}

	/// <summary>
	/// A button with a price (or gain) and its currency icon beside the text.
	/// </summary>
	public void AddButton(string text, string amount, Currency currency, bool enabled, Action clickAction)
	{
		SmartPrefab<iGUISmartPrefab_ButtonPopupYellowCurrencyObject> button = SmartPrefab<iGUISmartPrefab_ButtonPopupYellowCurrencyObject>.Create(rowsContainer);
		button.Script.SetLabel(text, amount, currency);
		button.Script.SetClickAction(clickAction);
		button.Script.Button.passive = !enabled;
		m_rows.Add(button);
	}

	/// <summary>
	/// Keeps the first count rows and removes the others; 0 empties the sheet.
	/// </summary>
	public void SetElementsCount(int count)
	{
		while (m_rows.Count > count)
		{
			m_rows[m_rows.Count - 1].GuiElement.RemoveFromParent();
			m_rows.RemoveAt(m_rows.Count - 1);
		}
	}

	/// <summary>
	/// Stacks the rows top down and fits the sheet's height to them; call it after the last row is
	/// added and before SetPosition, which places the sheet by its size.
	/// </summary>
	public void AutoSize()
	{
		float y = 0;
		foreach (SmartPrefab row in m_rows)
		{
			row.GuiElement.setPositionAndSize(new Rect(0, y, 1, _rowHeight));
			y += _rowHeight + _distanceBetweenRows;
		}
		float rowsHeight = m_rows.Count > 0 ? y - _distanceBetweenRows : 0;

		rowsContainer.setPositionAndSize(new Rect(_padding, _padding, rowsContainer.rect.width, rowsHeight));
		actionSheetPanel.setHeight(rowsHeight + 2 * _padding);
		actionSheetContainer.setHeight(rowsHeight + 2 * _padding);
	}
}
