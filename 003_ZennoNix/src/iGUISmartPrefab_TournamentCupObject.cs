using UnityEngine;
using iGUI;
using ZennoNix;
using ZennoNix.Catalog;

/// <summary>
/// A tournament's cup on a location panel: its name, locked or not for the player, raising Clicked
/// when tapped. Result holds the check of the tournament's unlock conditions, made by SetTournament.
/// </summary>
public class iGUISmartPrefab_TournamentCupObject : SmartObjectBase
{
	[HideInInspector]
	public iGUIContainer tournamentCupSmallObjectContainer;
	[HideInInspector]
	public iGUIButton cupButton;
	[HideInInspector]
	public iGUIImage cupIconImage;
	[HideInInspector]
	public iGUIImage lockImage;
	[HideInInspector]
	public iGUILabel nameLabel;

	public event SmartObjectEventHandler Clicked;

	public UnlockConditionCheckingResult Result { get; private set; }

	protected override void Init()
	{
		cupButton.clickCallback += cupButton_Click;
	}

	/// <summary>
	/// Checks the tournament's unlock conditions against the current profile, so the user profile
	/// must be loaded.
	/// </summary>
	public void SetTournament(Tournament tournament)
	{
		nameLabel.label.text = tournament.XmlModel.Name;
		Result = UnlockConditionChecker.CheckUnlockCondition(tournament.UnlockConditions,
			GameObjectGameSingleton<UserProfileManager>.GetInstance().GetProfile().Profile)[0];
		lockImage.enabled = !Result.Result;
	}

	void cupButton_Click(iGUIElement caller)
	{
		if (Clicked != null)
		{
			Clicked(this);
		}
		GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.ButtonClick);
	}
}
