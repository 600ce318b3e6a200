using System;
using UnityEngine;

/// <summary>
/// Base of the scripts on iGUI smart prefabs. The script sits on the prefab's root element and
/// its designer-set elements are [HideInInspector] public fields. Init runs once, when the smart
/// object is initialised: SmartPrefab.Create does it for a new prefab; for a reference made from
/// an existing element the owner calls InitSmartObject.
/// </summary>
public class SmartObjectBase : MonoBehaviour
{
	[NonSerialized]
	private bool m_isInitialized;

	/// <summary>
	/// Runs Init the first time; later calls do nothing, so handlers Init subscribes are not
	/// added twice.
	/// </summary>
	public void InitSmartObject()
	{
		if (m_isInitialized)
		{
			return;
		}
		m_isInitialized = true;
		Init();
	}

	protected virtual void Init()
	{
	}
}
