//
// THIS FILE IS AUTO-GENERATE BY IGUI EDITOR.
// MODIFICATIONS TO THIS FILE RUN THE RISK OF BEING OVER-WRITTEN AT ANY TIME.
//

using UnityEngine;
using iGUI;
using ZennoNix;

/// <summary>
/// Shows an income amount with a currency icon. It caches the last amount and currency, so SetValue
/// only touches the label or icon that changed and resizes the icon after any change.
/// SetDisabledView dims the whole container.
/// </summary>
public class iGUISmartPrefab_IncomeResourceObject : SmartObjectBase, ICurrencyLabel
{
	#region HIDE_SMART_PREFAB
	[HideInInspector]
	public iGUIContainer incomeResourceContainer;
	
	[HideInInspector]
	public iGUILabel incomeCountLabel;
	
	[HideInInspector]
	public iGUIImage currencyImage;
    #endregion

    private string m_currentAmount;
    private Currency? m_currentCurrency;

    public void SetValue(string amount, Currency currency)
    {
        bool currencyChanged = false;
        if (this.m_currentAmount != amount)
        {
            this.incomeCountLabel.label.text = amount;
            this.m_currentAmount = amount;
            currencyChanged = true;
        }
        
        // An empty nullable means no icon has been set yet, so the first call always loads one.
        if(!this.m_currentCurrency.HasValue || this.m_currentCurrency != currency)
        {
            this.currencyImage.image = CurrencyIconResourceLoader.GetTextureForCurrency(currency, CurrencyResourceSize.Medium);
            this.m_currentCurrency = currency;
            currencyChanged = true;
        }
        
        if (currencyChanged)
        {
            this.currencyImage.AdjustImageSizeByTextureSize();
        }
    }
	
	public void SetDisabledView(bool disabled) {
		var color = this.incomeCountLabel.shadowColor;
		if (disabled){
			this.incomeResourceContainer.setOpacity(0.4f);
			// The disabled view sets the container to 40% opacity and the label shadow alpha to
			// 0.33.
			color.a = 0.33f;
		} else {
			this.incomeResourceContainer.setOpacity(1);
			color.a = 1;
		}
		this.incomeCountLabel.shadowColor = color;
	}

}
