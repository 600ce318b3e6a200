/*
 * Holds the minigame scene's labels and buttons behind a public static instance, and its buttons 2
 * and 3 apply chum to the running minigame. Each of those buttons builds a new fish food item from
 * its catalog id and passes it to the logic director's OnUseChum.
 * MiniGameGUIDirector.LogicDirector and the catalog must therefore be set up before either button
 * is clicked.
 */
using iGUI;
using Minigame;
using ZennoNix.Catalog;
using ZennoNix.UserProfile;
using UnityEngine;

public class iGUICode_tropico : MonoBehaviour
{
	// Get statics and init
	private void Awake()
	{
		iGUICode_tropico.instance = this;
	}

	public static iGUICode_tropico getInstance()
	{
		return iGUICode_tropico.instance;
	}

	public void Start()
	{
	}

	public void button1_Click(iGUIButton caller)
	{
	}

	public void button2_Click(iGUIButton caller)
	{
		// The chum item is built directly from the catalog entry, not taken from the profile's
		// Items.
		MiniGameGUIDirector.LogicDirector.OnUseChum(new UPFishFood(CatalogManager.Shared.InventoryManager.GetFishFood("inv.fishfood.breadChum")));
	}

	public void button3_Click(iGUIButton caller)
	{
		MiniGameGUIDirector.LogicDirector.OnUseChum(new UPFishFood(CatalogManager.Shared.InventoryManager.GetFishFood("inv.fishfood.wormChum")));
	}

	/// <summary>
	/// Unlike in the other scene classes, this field is public, so it can be read directly as well
	/// as through getInstance.
	/// </summary>
	public static iGUICode_tropico instance;

	[HideInInspector]
	public iGUIButton button3;
	[HideInInspector]
	public iGUIButton button2;
	[HideInInspector]
	public iGUIContainer fishingScreen;
	[HideInInspector]
	public iGUIRoot root1;
	[HideInInspector]
	public iGUILabel fishInSonarlabel;
	[HideInInspector]
	public iGUILabel label6;
	[HideInInspector]
	public iGUILabel labelFishingResult;
	[HideInInspector]
	public iGUILabel label5;
	[HideInInspector]
	public iGUILabel labelTimeToBite;
	[HideInInspector]
	public iGUILabel label4;
	[HideInInspector]
	public iGUILabel label3;
	[HideInInspector]
	public iGUILabel label2;
	[HideInInspector]
	public iGUILabel label1;
	[HideInInspector]
	public iGUILabel labelFishingState;
	[HideInInspector]
	public iGUILabel labelFishName;
	[HideInInspector]
	public iGUILabel labelCurrentState;
	[HideInInspector]
	public iGUIButton button1;
	[HideInInspector]
	public iGUIPanel panel1;
}
