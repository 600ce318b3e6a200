/*
 * Draws one GUI button that shows the tournament end popup under root1. The popup's reward is the
 * first prize of a tournament looked up in the catalog.
 */
using iGUI;
using ZennoNix.Catalog;
using ZennoNix.UserProfile;
using UnityEngine;

public class iGUICode_tournamentTests : MonoBehaviour
{
	// Get statics and init
	private void Awake()
	{
		iGUICode_tournamentTests.instance = this;
	}

	public static iGUICode_tournamentTests getInstance()
	{
		return iGUICode_tournamentTests.instance;
	}

	public void OnGUI()
	{
		int buttonX = 800;
		int buttonWidth = 200;
		int buttonHeight = 30;
		int buttonY = 10;
		int spacing = 10;
		if (GUI.Button(new Rect((float)buttonX, (float)buttonY, (float)buttonWidth, (float)buttonHeight), "TournamentEnd"))
		{
			// CatalogManager.Shared must already be initialized, because this class never
			// initializes it, and Prizes[0] requires the tournament to have at least one prize.
			ZennoNix.Catalog.Tournament tournament = CatalogManager.Shared.TournamentsManager.GetTournament("trnmt.lakeMichiganBasic");
			SmartPrefab<iGUISmartPrefab_TournamentEndPopup> popup = SmartPrefab<iGUISmartPrefab_TournamentEndPopup>.Create(this.root1);
			popup.Script.SetReward(tournament.Prizes[0]);
		}
		buttonY += buttonHeight + spacing;
	}

	private static iGUICode_tournamentTests instance;

	[HideInInspector]
	public iGUIRoot root1;
}
