/*
 * Small-screen lake popup: keeps the base setup and uses a shorter "Cap: {0}/{1}" capacity format.
 */
using UnityEngine;

public class iGUISmartPrefab_LakePopupSmallScreen : iGUISmartPrefab_LakePopupBase
{
	#region Methods

	protected override void Init()
	{
		base.Init();
	}

	protected override string GetCapacityFormat()
	{
		return "Cap: {0}/{1}";
	}

	#endregion
}
