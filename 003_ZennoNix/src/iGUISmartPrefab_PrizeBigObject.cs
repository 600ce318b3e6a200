/*
 * Displays one big prize as a label plus an icon. Each setter writes its number as the label text,
 * or empty text for a fish species. It then loads an icon either from a fixed resource name or
 * from a catalog asset. Both image helpers create a new image proxy inside prizeIconImage on every
 * call, centred and scaled to fit or shown at original size.
 */
using UnityEngine;
using ZennoNix.Catalog;
using iGUI;

public class iGUISmartPrefab_PrizeBigObject : SmartObjectBase
{
	[HideInInspector]
	public iGUIContainer prizeBigContainer;
	
	[HideInInspector]
	public iGUILabel labelName;
	
	[HideInInspector]
	public iGUIContainer prizeIconImage;

	public void SetCoins(int coins)
	{
		// string.Format with "{0}" gives the same text as the integer's ToString, so 250 becomes
		// "250".
		labelName.label.text = string.Format("{0}", coins);
		SetImageFromResource("icon_resource_coin_huge");
	}
	
	public void SetMoney(int money)
	{
		labelName.label.text = string.Format("{0}", money);
		SetImageFromResource("icon_resource_fish_huge");
	}
	
	public void SetExpirience(int expirience)
	{
		labelName.label.text = string.Format("{0}", expirience);
		SetImageFromResource("icon_resource_exp_huge");
	}
	
	public void SetReputation(int reputation)
	{
		labelName.label.text = string.Format("{0}", reputation);
		SetImageFromResource("icon_resource_reputation_big");
	}

    public void SetEnergy(int energy)
    {
        labelName.label.text = string.Format("{0}", energy);
        SetImageFromResource("icon_resource_energy_medium");
    }

    public void SetStamina(int stamina)
    {
        labelName.label.text = string.Format("{0}", stamina);
        SetImageFromResource("icon_resource_stamina_medium");
    }

    public void SetInventory(int count, ZennoNix.Catalog.XMLModel.Asset asset)
	{
        labelName.label.text = string.Format("{0}", count);
        SetImageFromAsset(asset);
	}
	
	public void SetFishSpecies(ZennoNix.Catalog.XMLModel.Asset asset)
	{
        // A fish species shows only its image, so the label is cleared.
        labelName.label.text = string.Empty;
		SetImageFromAsset(asset);
	}
	
	private void SetImageFromResource(string path)
	{
		iGUIImageProxy imageProxy = iGUIImageProxy.CreateImageProxy(prizeIconImage);
		imageProxy.LoadImageFromResources(path, iGUIImageProxy.AnchorPosition.Center, iGUIImageProxy.ScaleMode.ScaleToFitOrOriginal);
	}
	
	private void SetImageFromAsset(ZennoNix.Catalog.XMLModel.Asset asset)
	{
		iGUIImageProxy imageProxy = iGUIImageProxy.CreateImageProxy(prizeIconImage);
		imageProxy.LoadImageFromAsset(asset, iGUIImageProxy.AnchorPosition.Center, iGUIImageProxy.ScaleMode.ScaleToFitOrOriginal);
	}
}
