/*
 * Renders one item card: a coloured background panel, a name, an image, a status icon, up to two
 * parameter lines and at most one visible action button. Init builds the five small buttons once
 * under the button anchor, then resets the card to a blank green state, so the setters can be
 * called in any order afterwards. Each SetButton overload hides every button and clears the stored
 * action before showing one. That way a single stored action serves whichever button is visible,
 * and item clicks run a separate action after a click sound.
 */
using UnityEngine;
using ZennoNix.Catalog.XMLModel;
using iGUI;
using ZennoNix.Common;
using log4net;

public class iGUISmartPrefab_ItemObject : SmartObjectBase
{
	public enum ItemIcon {
		None,
		Roe,
		Broken,
		Lock
	}

	public enum BackColor
	{
		Red,
		Green,
		Blue,
		Yellow
	}

	public enum ButtonColor {
		Red,
		Green,
		Blue
	}

	private static ILog LOG = LogManager.GetLogger(typeof(iGUISmartPrefab_ItemObject));

	#region Сomponents
	[HideInInspector]
	public iGUIPanel
		redPanel;
	[HideInInspector]
	public iGUIPanel
		bluePanel;
	[HideInInspector]
	public iGUIPanel
		greenPanel;
	[HideInInspector]
	public iGUIPanel
		yellowPanel;
	[HideInInspector]
	public iGUIContainer
		gizmoButton;
	[HideInInspector]
	public iGUILabel
		labelItemName;
	[HideInInspector]
	public iGUIContainer
		imageContainer;
	[HideInInspector]
	public iGUIImage
		itemIcon;
	[HideInInspector]
	public iGUILabel
		labelParams1;
	[HideInInspector]
	public iGUILabel
		labelParams2;
	[HideInInspector]
	public iGUIListBox
		listboxParams;
	[HideInInspector]
	public iGUIContainer
		itemContainer;
	[HideInInspector]
	public iGUIImage
		propertiesBackgroundImage;
	[HideInInspector]
	public iGUIButton
		itemButton;

	#endregion

	/// <summary>
	/// Image holder created in Init inside imageContainer; the SetItemImage overloads depend on
	/// Init having run.
	/// </summary>
	private iGUIImageProxy m_itemImage;
	private SmartPrefab<iGUISmartPrefab_ButtonSmallRedObject> redButton;
	private SmartPrefab<iGUISmartPrefab_ButtonSmallGreenObject> greenButton;
	private SmartPrefab<iGUISmartPrefab_ButtonSmallBlueObject> blueButton;
	private SmartPrefab<iGUISmartPrefab_ButtonSmallRedCurrencyObject> redCurrencyButton;
	private SmartPrefab<iGUISmartPrefab_ButtonSmallGreenCurrencyObject> greenCurrencyButton;
	/// <summary>
	/// Shared by all five buttons. It is set by SetButton and cleared by ResetButtons, so a click
	/// with no button configured does nothing.
	/// </summary>
	private System.Action m_buttonClickAction;
	private System.Action m_itemClickAction;

	protected override void Init()
	{
		CreateButtons();

		m_itemImage = iGUIImageProxy.CreateImageProxy(imageContainer);
		m_itemImage.setPosition(new Vector2(0.5f, 0.5f));
		itemButton.clickCallback += itemButton_Click;

		SetNoButton();
		SetBackColor(BackColor.Green);

		SetItemName(string.Empty);
		SetItemParams(null);
		SetIcon(ItemIcon.None);
		SetItemClickAction(null);
	}

	private void CreateButtons()
	{
		// Removes whatever the anchor already holds, so only the five buttons created here remain
		// under it.
		gizmoButton.removeAll();
		// All five buttons share this one position, so they overlap and the single enabled one is
		// what shows.
		Vector2 ownerPosition = new Vector2(0.5f, 0.0f);

		redButton = iGUI.SmartPrefab<iGUISmartPrefab_ButtonSmallRedObject>.Create(gizmoButton);
		redButton.GuiElement.setPosition(ownerPosition);
		redButton.Script.Clicked += HandleButtonClicked;

		greenButton = iGUI.SmartPrefab<iGUISmartPrefab_ButtonSmallGreenObject>.Create(gizmoButton);
		greenButton.GuiElement.setPosition(ownerPosition);
		greenButton.Script.Clicked += HandleButtonClicked;

		blueButton = iGUI.SmartPrefab<iGUISmartPrefab_ButtonSmallBlueObject>.Create(gizmoButton);
		blueButton.GuiElement.setPosition(ownerPosition);
		blueButton.Script.Clicked += HandleButtonClicked;

		redCurrencyButton = iGUI.SmartPrefab<iGUISmartPrefab_ButtonSmallRedCurrencyObject>.Create(gizmoButton);
		redCurrencyButton.GuiElement.setPosition(ownerPosition);
		redCurrencyButton.Script.Clicked += HandleButtonClicked;

		greenCurrencyButton = iGUI.SmartPrefab<iGUISmartPrefab_ButtonSmallGreenCurrencyObject>.Create(gizmoButton);
		greenCurrencyButton.GuiElement.setPosition(ownerPosition);
		greenCurrencyButton.Script.Clicked += HandleButtonClicked;
	}

	private void HandleButtonClicked(SmartObjectBase sender) {
		if (m_buttonClickAction != null) {
			m_buttonClickAction();
		}
	}

	public void SetBackColor(BackColor color)
	{
		// Every panel is switched off first, so exactly one stays enabled after the switch for any
		// of the four colours.
		greenPanel.setEnabled(false);
		bluePanel.setEnabled(false);
		yellowPanel.setEnabled(false);
		redPanel.setEnabled(false);

		switch (color)
		{
		case BackColor.Green:
			greenPanel.setEnabled(true);
			break;
		case BackColor.Blue:
			bluePanel.setEnabled(true);
			break;
		case BackColor.Yellow:
			yellowPanel.setEnabled(true);
			break;
		case BackColor.Red:
			redPanel.setEnabled(true);
			break;
		}
	}

	private void ResetButtons() {
		redButton.GuiElement.setEnabled(false);
		greenButton.GuiElement.setEnabled(false);
		blueButton.GuiElement.setEnabled(false);
		redCurrencyButton.GuiElement.setEnabled(false);
		greenCurrencyButton.GuiElement.setEnabled(false);

		m_buttonClickAction = null;
	}

	public void SetNoButton() {
		ResetButtons();
	}

	public void SetButton(ButtonColor color, string text, System.Action clickAction) {
		TextSmartButtonBase buttonScript = null;
		iGUIElement buttonElement = null;

		// Hides all buttons, including the currency ones. Switching from a currency button to a
		// text one therefore leaves no stale button visible.
		ResetButtons();

		switch (color) {
		case ButtonColor.Red:
			buttonScript = redButton.Script;
			buttonElement = redButton.GuiElement;
			break;
		case ButtonColor.Green:
			buttonScript = greenButton.Script;
			buttonElement = greenButton.GuiElement;
			break;
		case ButtonColor.Blue:
			buttonScript = blueButton.Script;
			buttonElement = blueButton.GuiElement;
			break;
		}

		buttonScript.SetLabel(text);
		m_buttonClickAction = clickAction;
		buttonElement.setEnabled(true);
	}

	public void SetButton(ButtonColor color, int amount, Currency currency, System.Action clickAction) {
		CurrencySmartButtonBase buttonScript = null;
		iGUIElement buttonElement = null;

		ResetButtons();

		switch (color) {
		case ButtonColor.Red:
			buttonScript = redCurrencyButton.Script;
			buttonElement = redCurrencyButton.GuiElement;
			break;
		case ButtonColor.Green:
			buttonScript = greenCurrencyButton.Script;
			buttonElement = greenCurrencyButton.GuiElement;
			break;
		// Blue has no currency variant here: a warning is logged and the green currency button is
		// shown instead.
		case ButtonColor.Blue:
			LOG.Warn("Blue currency button is not implemented");
			buttonScript = greenCurrencyButton.Script;
			buttonElement = greenCurrencyButton.GuiElement;
			break;
		}

		// The amount is shown as its plain ToString text; for example, 1500 becomes "1500" with no
		// digit grouping.
		buttonScript.SetValue(amount.ToString(), currency);
		m_buttonClickAction = clickAction;
		buttonElement.setEnabled(true);
	}

	public void SetItemName(string itemName)
	{
		labelItemName.label.text = itemName;
	}

	public void SetItemParams(ItemParameterGUI[] parameters)
	{
		// Labels are listed in reverse, so parameters[0] goes to labelParams2 and parameters[1] to
		// labelParams1; any further entries are ignored.
		iGUILabel[] revParameterTextLabel = new iGUILabel[]{ labelParams2, labelParams1 };

		for(int i = 0; i < revParameterTextLabel.Length; ++i)
		{
			iGUILabel paramLabel = revParameterTextLabel[i];

			string text = null;
			Texture2D icon = null;

			// With null or too few parameters, the label gets null text and no image and is
			// hidden. For example, a one-element array hides labelParams1.
			if (parameters != null && i < parameters.Length)
			{
				text = parameters[i].Text;

				Currency? currency = parameters[i].Icon;
				if (currency != null && currency.HasValue)
				{
					icon = CurrencyIconResourceLoader.GetTextureForCurrency(currency.Value, CurrencyResourceSize.Small);
				}
			}

			paramLabel.label.text = text;
			paramLabel.label.image = icon;
			// A label stays visible if it has either text or a currency icon.
			paramLabel.setEnabled(text != null || icon != null);
		}

		// The background depends only on the array being non-empty, not on whether any label ended
		// up visible.
		if (parameters == null || parameters.Length == 0)
			propertiesBackgroundImage.setEnabled(false);
		else
			propertiesBackgroundImage.setEnabled(true);

		listboxParams.refreshRect();
	}

	/// <summary>
	/// Null shows no image; otherwise the asset is loaded centred, scaled with the proxy's
	/// ScaleToFitOrOriginal mode.
	/// </summary>
	public void SetItemImage(Asset imageAsset)
	{
		if (imageAsset == null)
			m_itemImage.SetNoImage();
		else
			m_itemImage.LoadImageFromAsset(imageAsset, iGUIImageProxy.AnchorPosition.Center, iGUIImageProxy.ScaleMode.ScaleToFitOrOriginal);
	}

	public void SetItemImage(Texture2D texture)
	{
		if (texture == null)
			m_itemImage.SetNoImage();
		else
			m_itemImage.SetImageFromTexture(texture, iGUIImageProxy.AnchorPosition.Center, iGUIImageProxy.ScaleMode.ScaleToFitOrOriginal);
	}

	public void SetIcon(ItemIcon icon)
	{
		string iconPath = null;
		switch (icon)
		{
		case ItemIcon.None:
			iconPath = null;
			break;
		case ItemIcon.Roe:
			iconPath = "icon_roe";
			break;
		case ItemIcon.Broken:
			iconPath = "icon_break";
			break;
		case ItemIcon.Lock:
			iconPath = "icon_lock";
			break;
		default:
			break;
		}

		// A null path covers None and any unlisted value. In that case the icon image is cleared
		// but its size is left as it was.
		if (iconPath != null)
		{
			Texture2D iconTexture = Resources.Load(iconPath, typeof(Texture2D)) as Texture2D;
			itemIcon.image = iconTexture;
			// The icon is sized to the loaded texture's own pixel width and height at position
			// 0.5, 0.5.
			itemIcon.setPositionAndSize(new Rect(0.5f, 0.5f, iconTexture.width, iconTexture.height));
		}
		else
		{
			itemIcon.image = null;
		}
	}

	/// <summary>
	/// Returns the absolute rect of the button anchor, not of the visible button, so it is the same
	/// whichever button is set.
	/// </summary>
	public Rect GetActionButtonAbsoluteRect()
	{
		return gizmoButton.getAbsoluteRect();
	}

	public Rect GetItemButtonAbsoluteRect()
	{
		return itemButton.getAbsoluteRect();
	}

	public void SetItemClickAction(System.Action action)
	{
		m_itemClickAction = action;
	}

	/// <summary>
	/// The click sound plays even when no item action is set.
	/// </summary>
	private void itemButton_Click(iGUIElement caller)
	{
		GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.ButtonClick);

		if (m_itemClickAction != null)
		{
			m_itemClickAction();
		}
	}
}
