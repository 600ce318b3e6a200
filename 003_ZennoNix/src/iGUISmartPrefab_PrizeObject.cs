/*
 * Small prize widget used by the tournament description. SetAmount takes ready-made text. Currency
 * icons come from the Big-size resource name and load unscaled, while item icons are scaled to fit
 * the icon container.
 */
using UnityEngine;
using iGUI;
using ZennoNix.Catalog;

public class iGUISmartPrefab_PrizeObject : SmartObjectBase
{
	[HideInInspector]
	public iGUIContainer prizeContainer;
	
	[HideInInspector]
	public iGUILabel labelName;
	
	[HideInInspector]
	public iGUIContainer prizeIconImage;
	
	public void SetResourceIcon(Currency currency)
	{
		var resourceName = CurrencyIconResourceLoader.GetResourceNameForCurrency(currency, CurrencyResourceSize.Big);
		iGUIImageProxy.CreateImageProxyFromResources(resourceName, prizeIconImage, iGUIImageProxy.AnchorPosition.Center, iGUIImageProxy.ScaleMode.NoScale);
	}

    public void SetItemIcon(ZennoNix.Catalog.XMLModel.Asset image)
    {
        iGUIImageProxy.CreateImageProxyFromAsset(image, prizeIconImage, iGUIImageProxy.AnchorPosition.Center, iGUIImageProxy.ScaleMode.ScaleToFit);
    }

    public void SetAmount(string amount)
	{
		labelName.label.text = amount;
	}
}
