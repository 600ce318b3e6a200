using UnityEngine;
using iGUI;
using Minigame;
using ZennoNix.Catalog;
using ZennoNix.Common;

/// <summary>
/// The tournament end window with room for the prize: it shows the one the player's place wins.
/// </summary>
public class iGUISmartPrefab_TournamentEndPopup : iGUISmartPrefab_TournamentEndPopupBase
{
	[HideInInspector]
	public iGUIContainer rewardContainer;

	/// <summary>
	/// The prizes are listed by place, first place first; a place past them wins nothing and shows
	/// no prize.
	/// </summary>
	public override void SetTournament(TournamentInstance tournament)
	{
		base.SetTournament(tournament);
		if (tournament.PlayerPlace < tournament.Tournament.Prizes.Length)
		{
			SetReward(tournament.Tournament.Prizes[tournament.PlayerPlace]);
		}
	}

	public void SetReward(Reward reward)
	{
		RewardGUIHelper.SetReward(reward, tournamentEndPopup, rewardContainer);
	}
}
