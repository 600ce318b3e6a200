/*
 * Shows an item's name and picture. SetItem hides the parameters label, sets the name, and creates
 * a new image proxy inside the gizmo container, loaded with the asset and anchored top-left.
 */
using UnityEngine;

using iGUI;

using ZennoNix;
using ZennoNix.Catalog.XMLModel;

public class iGUISmartPrefab_ObjItemYellowObject : SmartObjectBase
{
	[HideInInspector]
	public iGUIPanel objItemYellowObjectPanel;

	[HideInInspector]
	public iGUIContainer gizmoButton;

	[HideInInspector]
	public iGUILabel labelItemName;

	[HideInInspector]
	public iGUILabel labelParams;

	public void SetItem(Asset asset, string name)
	{
		labelParams.enabled = false;
		labelItemName.label.text = name;
		iGUIImageProxy ip = iGUIImageProxy.CreateImageProxy(gizmoButton);
		ip.LoadImageFromAsset(asset, iGUIImageProxy.AnchorPosition.TopLeft, iGUIImageProxy.ScaleMode.ScaleToFitOrOriginal);
	}
}
