//
// THIS FILE IS AUTO-GENERATE BY IGUI EDITOR.
// MODIFICATIONS TO THIS FILE RUN THE RISK OF BEING OVER-WRITTEN AT ANY TIME.
//
using UnityEngine;
using iGUI;
using ZennoNix;

public class iGUISmartPrefab_IncomeSmallResourceObject : SmartObjectBase
{	
	#region HIDE_SMART_PREFAB
	[HideInInspector]
	public iGUIContainer incomeSmallResourceContainer;
	
	[HideInInspector]
	public iGUILabel incomeCountLabel;
	
	[HideInInspector]
	public iGUIImage currencyImage;
	#endregion

    /// <summary>
    /// Reloads the icon and resizes it on every call, with no change check.
    /// </summary>
    public void SetValue(string amount, Currency currency)
    {
        this.incomeCountLabel.label.text = amount;
        this.currencyImage.image = CurrencyIconResourceLoader.GetTextureForCurrency(currency, CurrencyResourceSize.Small);
        this.currencyImage.AdjustImageSizeByTextureSize();
    }
}
