/*
 * Button that shows a text, an amount and a currency icon. Init binds all child elements before
 * base Init runs, so the sealed BindComponents can hand the bound button to the base class.
 * SetLabel caches the last values, updates only the parts that changed, and relayouts once at the
 * end.
 */
using System;
using UnityEngine;
using iGUI;

public partial class CurrencyTextSmartButtonBase : SmartButtonBase, iGUI.ICurrencyLabelWithText
{
	[NonSerialized]
	private iGUIButton button;
	[NonSerialized]
	private iGUILabel amountLabel;
	[NonSerialized]
	private iGUILabel textLabel;
	[NonSerialized]
	private iGUIImage currencyImage;
	[NonSerialized]
	private CurrencyResourceSize imageSize = CurrencyResourceSize.Medium;
	[NonSerialized]
	private iGUIContainer layoutContainer;

	private string m_currentText;
	private string m_currentAmount;
	private Currency? m_currentCurrency;

	/// <summary>
	/// Returns the button field that Init has just filled, so base.Init must run after the six-way
	/// BindComponents call or it gets no button.
	/// </summary>
	protected sealed override void BindComponents(out iGUIButton button)
	{
		button = this.button;
	}

	protected override void Init()
	{
		BindComponents(out this.button, out this.textLabel, out this.amountLabel, out this.currencyImage, out this.imageSize, out this.layoutContainer);
		base.Init();
	}

	public void SetLabel(string text, string amount, Currency currency)
	{
		bool isChanged = false;

		if (m_currentText != text)
		{
			this.textLabel.label.text = text;
			textLabel.CollapseWidth();
			m_currentText = text;
			isChanged = true;
		}

		if (m_currentAmount != amount)
		{
			this.amountLabel.label.text = amount;
			amountLabel.CollapseWidth();
			m_currentAmount = amount;
			isChanged = true;
		}

		// The nullable cache stays empty until the first call, so the icon is always loaded on the
		// first SetLabel.
		if (!m_currentCurrency.HasValue || m_currentCurrency.Value != currency)
		{
			currencyImage.image = CurrencyIconResourceLoader.GetTextureForCurrency(currency, imageSize);
			ZennoNix.iGUIZennoNixHelper.AdjustImageSizeByTextureSize(currencyImage);
			m_currentCurrency = currency;
			isChanged = true;
		}

		// When all three values match the cache, the container collapse and the rect refresh are
		// skipped.
		if (isChanged)
		{
			if (layoutContainer != null)
			{
				layoutContainer.CollapseWidthAndHeight();
			}
			button.container.refreshRect();
		}
	}

}
