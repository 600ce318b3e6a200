/*
 * Holds references to a cup container, its icon image and a place label, and exposes the most
 * recently awakened instance through a static getter.
 */
using UnityEngine;


public class iGUISmartPrefab_SmallCupObject : MonoBehaviour {

	
	[HideInInspector]
	public iGUI.iGUIContainer tournamentCup;
	[HideInInspector]
	public iGUI.iGUIImage cupIconImage;
	[HideInInspector]
	public iGUI.iGUILabel placeLabel;

	private static iGUISmartPrefab_SmallCupObject instance;

	void Awake()
	{
		instance = this;
	}
	
	/// <summary>
	/// Returns null until some instance has run Awake.
	/// </summary>
	public static iGUISmartPrefab_SmallCupObject getInstance()
	{
		return instance;
	}
	
	public void Start () 
	{
	}
	
}
