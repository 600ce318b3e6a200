/*
 * Test screen that loads the catalog and starts the main timer on Awake. Its OnGUI draws a button
 * that opens a lottery popup for a six-day streak under root1.
 */
using System;
using UnityEngine;
using iGUI;
using ZennoNix.Catalog;
using ZennoNix.UserProfile;

public class iGUICode_LotteryTest : MonoBehaviour
{
	private static iGUICode_LotteryTest instance = null;

	[HideInInspector]
	public iGUIRoot root1 = null;

	void Awake()
	{
		instance = this;
		
		CatalogManager.Initialize ("_Catalog/Catalog");
		MainTimer.InitTimer (System.DateTime.Now);
	}

	public static iGUICode_LotteryTest getInstance ()
	{
		return instance;
	}

	public void OnGUI()
	{
		// Layout values for a column of buttons at x 800; only one button is drawn.
		int curX = 800;
		int curW = 200;
		int curH = 30;
		
		int curY = 10;
		int offset = 10;
		
		if (GUI.Button (new Rect (curX, curY, curW, curH), "Popup")) {
			var player = new UPUser("123");
			player.Profile.Name = "name";
			player.Profile.Level = 2;
			player.Profile.LastPlant = System.DateTime.Now;
			player.Profile.LastClient = System.DateTime.Now;
			player.Profile.LastFriendActionTime = DateTime.Now;
			
			var popup = SmartPrefab<iGUISmartPrefab_LotteryPopup>.Create(root1);
			popup.Script.SetDaysNumber(6);
			// Uses the first prize listed for a six-day streak.
			popup.Script.SetPrize(CatalogManager.Shared.LotteryPrizesManager.GetLotteryPrizeForDaysInRow(6)[0].Reward);
			// Dismissing and sharing both remove the popup's root element from root1, so the popup
			// closes either way.
			popup.Script.Dismissed += (IDialog sender) => {
				root1.removeElement(popup.Script.GetRootElement());
			};
			popup.Script.ShareButtonClicked += (IDialog sender) => {
				root1.removeElement(popup.Script.GetRootElement());
			};
		}
		
		curY += curH + offset;
	}
}
