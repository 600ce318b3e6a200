/*
 * Holds the widget references for one record cell's name, place and score, and exposes an instance
 * through a static accessor.
 */
using UnityEngine;

public class iGUISmartPrefab_RecordCellObject : MonoBehaviour
{
	//unity editable fields
	// ReSharper disable InconsistentNaming
	#region Unity editable fields
	[HideInInspector]
	public iGUI.iGUIContainer recordCellContainer = null;
	[HideInInspector]
	public iGUI.iGUILabel nameLabel = null;
	[HideInInspector]
	public iGUI.iGUIImage placeImage = null;
	[HideInInspector]
	public iGUI.iGUILabel placeLabel = null;
	[HideInInspector]
	public iGUI.iGUILabel scoreLabel = null;
	#endregion

	/// <summary>
	/// Each Awake overwrites this field, so with several cells getInstance returns whichever cell
	/// woke last.
	/// </summary>
	private static iGUISmartPrefab_RecordCellObject instance;
	
	void Awake()
	{
		instance = this;
	}
	
	public static iGUISmartPrefab_RecordCellObject getInstance()
	{
		return instance;
	}


	// Use this for initialization
	public void Start ()
	{
		
	}
}
