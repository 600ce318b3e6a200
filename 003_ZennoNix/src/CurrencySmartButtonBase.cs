/*
 * Shows an amount next to a currency icon. Init binds the button, the amount label, the icon
 * image, the icon size and an optional layout container before base initialization runs. SetValue
 * fills the label and the icon, resizes the image to its texture, then shrinks the label and the
 * container to fit.
 */
using System;
using iGUI;
using UnityEngine;
using ZennoNix;

public partial class CurrencySmartButtonBase : SmartButtonBase, ICurrencyLabel
{
    [NonSerialized]
    iGUIButton button;

    [NonSerialized]
    iGUILabel amountLabel;

    [NonSerialized]
    iGUIImage currencyImage;

    [NonSerialized]
    iGUIContainer layoutContainer;

    [NonSerialized]
    CurrencyResourceSize imageSize = CurrencyResourceSize.Medium;


    /// <summary>
    /// Hands back the field, so this yields null until Init's five-way binding has run.
    /// </summary>
    protected sealed override void BindComponents(out iGUIButton button)
    {
        button = this.button;
    }

    protected override void Init()
    {
        BindComponents(out button, out amountLabel, out currencyImage, out imageSize, out layoutContainer);
        base.Init();
    }


    #region ICurrencyLabel Members

    public void SetValue(string amount, Currency currency)
    {
        amountLabel.label.text = amount;

        currencyImage.image = CurrencyIconResourceLoader.GetTextureForCurrency(currency, imageSize);
        iGUIZennoNixHelper.AdjustImageSizeByTextureSize(currencyImage);

        amountLabel.CollapseWidth();

        if (layoutContainer != null)
        {
            layoutContainer.CollapseWidthAndHeight();
        }
    }

    #endregion
}
