using iGUI;
using ZennoNix;
using Newtonsoft.Json;

/// <summary>
/// Sale banner with a button and labels for the sale text and percentage.
/// </summary>
public class iGUISmartPrefab_SalePanel : SmartObjectBase
{
	//All iGUI members/elements of Prefab is tagged with HideInInspector attributes
	[UnityEngine.HideInInspector]
	public iGUIButton saleButton;
	[UnityEngine.HideInInspector]
	public iGUILabel saleLabel;
	[UnityEngine.HideInInspector]
	public iGUILabel salePercentLabel;

	override protected void Init()
	{
	}

	public void OnSaleButtonClick(iGUIElement caller)
	{
	}
}
