/*
 * Fills a feature info row from a catalog feature. The description goes into the params label, the
 * title into the name label, and the image is loaded from resources and scaled to fit the icon
 * container.
 */
using iGUI;
using ZennoNix.Catalog;
using UnityEngine;

public class iGUISmartPrefab_LocationFeatureInfoObject : SmartObjectBase
{
	[HideInInspector] public iGUIContainer locationFeatureInfo;
	[HideInInspector] public iGUIContainer featureIconContainer;
	[HideInInspector] public iGUILabel featureNameLabel;
	[HideInInspector] public iGUILabel paramsLabel;


    public void SetLocationFeature(FishingLocationFeature feature)
    {
        paramsLabel.label.text = feature.XmlModel.Description;
        featureNameLabel.label.text = feature.XmlModel.Title;
        iGUIImageProxy.CreateImageProxyFromResources(feature.XmlModel.Image.Path, featureIconContainer, iGUIImageProxy.AnchorPosition.TopLeft, iGUIImageProxy.ScaleMode.ScaleToFit);
    }
}
