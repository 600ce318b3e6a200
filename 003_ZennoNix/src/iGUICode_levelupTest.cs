/*
 * Shows a level-up popup from a single GUI button. Awake initializes the catalog and the timer.
 * The button builds a level 2 user, unequips and removes its first rod, and creates the popup
 * under root1, filled from that profile. Either dismissing the popup or pressing its share button
 * removes its root element from root1.
 */
using iGUI;
using ZennoNix.Catalog;
using ZennoNix.UserProfile;
using UnityEngine;

public class iGUICode_levelupTest : MonoBehaviour
{
	// Get statics and init
	private void Awake()
	{
		iGUICode_levelupTest.instance = this;
		// Catalog and timer setup happens in Awake, so both exist before any OnGUI click builds a
		// profile.
		CatalogManager.Initialize("_Catalog/Catalog");
		MainTimer.InitTimer(System.DateTime.Now);
	}

	public static iGUICode_levelupTest getInstance()
	{
		return iGUICode_levelupTest.instance;
	}

	public void OnGUI()
	{
		int buttonX = 800;
		int buttonWidth = 200;
		int buttonHeight = 30;
		int buttonY = 10;
		int spacing = 10;
		if (GUI.Button(new Rect((float)buttonX, (float)buttonY, (float)buttonWidth, (float)buttonHeight), "LevelupPopup"))
		{
			UPUser user = new UPUser("123");
			user.Profile.Name = "name";
			user.Profile.Level = 2;
			user.Profile.LastPlant = System.DateTime.Now;
			user.Profile.LastClient = System.DateTime.Now;
			user.Profile.LastFriendActionTime = System.DateTime.Now;
			// The rod is unequipped before the first rod item is removed from Items; RodItems[0]
			// throws if the new profile holds no rod items.
			user.Profile.EquippedItems.Rod = null;
			user.Profile.Items.RemoveObject(user.Profile.RodItems[0]);
			SmartPrefab<iGUISmartPrefab_LevelupPopup> popup = SmartPrefab<iGUISmartPrefab_LevelupPopup>.Create(this.root1);
			popup.Script.SetNewLevelValue(user.Profile.Level);
			popup.Script.SetUnlockedItems(user.Profile);
			popup.Script.Dismissed += delegate
			{
				this.root1.removeElement(popup.Script.GetRootElement());
			};
			popup.Script.ShareButtonClicked += delegate
			{
				this.root1.removeElement(popup.Script.GetRootElement());
			};
		}
		buttonY += buttonHeight + spacing;
	}

	private static iGUICode_levelupTest instance;

	[HideInInspector]
	public iGUISmartPrefab_ObjItemYellowObject iGUISmartPrefab_ObjItemYellowObject1;
	[HideInInspector]
	public iGUIRoot root1;
}
