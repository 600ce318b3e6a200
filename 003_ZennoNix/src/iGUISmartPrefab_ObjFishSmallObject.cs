/*
 * Displays one fish species. SetFishFromAsset writes the name, loads the same image into three
 * image proxies, and shows one or three of them with an opacity that depends on the species
 * amount. Two cached fields avoid repeat work: images reload only when a different asset instance
 * is passed, and the visuals change only when the amount changes.
 */
using UnityEngine;

using iGUI;

using ZennoNix;
using ZennoNix.Catalog;
using ZennoNix.Catalog.XMLModel;

public class iGUISmartPrefab_ObjFishSmallObject : SmartObjectBase
{
	[HideInInspector]
	public iGUIContainer objFishSmallObjectContainer;

	[HideInInspector]
	public iGUIImageProxy imageFish1;

	[HideInInspector]
	public iGUIImageProxy imageFish2;

	[HideInInspector]
	public iGUIImageProxy imageFish3;

	[HideInInspector]
	public iGUILabel labelFishName;

	private Asset m_currentImage;
	private FishSpeciesAmount? m_currentAmount;

	public void SetFishFromAsset(string name, Asset image, FishSpeciesAmount amount)
	{
		labelFishName.label.text = name;
		// This is a reference comparison, so an equal but distinct Asset object still triggers a
		// reload.
		if (!ReferenceEquals(m_currentImage, image))
		{
			imageFish1.LoadImageFromAsset(image, iGUIImageProxy.AnchorPosition.Center, iGUIImageProxy.ScaleMode.ScaleToFitOrOriginal);
			imageFish2.LoadImageFromAsset(image, iGUIImageProxy.AnchorPosition.Center, iGUIImageProxy.ScaleMode.ScaleToFitOrOriginal);
			imageFish3.LoadImageFromAsset(image, iGUIImageProxy.AnchorPosition.Center, iGUIImageProxy.ScaleMode.ScaleToFitOrOriginal);
			this.m_currentImage = image;
			// Clearing the cached amount forces the amount block below to run after a new image
			// loads, even when the amount is unchanged.
			this.m_currentAmount = null;
		}
		if (m_currentAmount != amount)
		{
			Color fontColor = labelFishName.shadowColor;
			// none and small look the same: only the middle image, the container at 0.4 opacity
			// and shadow alpha at 0.33. normal shows the middle image fully opaque, and abundant
			// shows all three images.
			switch (amount)
			{
				case FishSpeciesAmount.none:
				case FishSpeciesAmount.small:
					imageFish1.enabled = false;
					imageFish2.enabled = true;
					imageFish3.enabled = false;
					objFishSmallObjectContainer.setOpacity(0.4f);
					fontColor.a = 0.33f;
					break;
				case FishSpeciesAmount.normal:
					imageFish1.enabled = false;
					imageFish2.enabled = true;
					imageFish3.enabled = false;
					objFishSmallObjectContainer.setOpacity(1.0f);
					fontColor.a = 1.0f;
					break;
				case FishSpeciesAmount.abundant:
					imageFish1.enabled = true;
					imageFish2.enabled = true;
					imageFish3.enabled = true;
					objFishSmallObjectContainer.setOpacity(1.0f);
					fontColor.a = 1.0f;
					break;
			}
			labelFishName.shadowColor = fontColor;
		}
	}
}
