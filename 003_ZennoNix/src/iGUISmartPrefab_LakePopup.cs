/// <summary>
/// Lake popup that keeps the base Init and supplies a two-placeholder capacity text format.
/// </summary>
public class iGUISmartPrefab_LakePopup : iGUISmartPrefab_LakePopupBase
{
	protected override void Init() 
	{
		base.Init();
	}

	protected override string GetCapacityFormat()
	{
		return "Capacity: {0} / {1}";
	}
}
