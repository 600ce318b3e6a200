using UnityEngine;
using iGUI;
using Minigame;

/// <summary>
/// The window shown when a tournament ends: the tournament, the player's place among the
/// competitors, a cross to leave and a share button. Callers wire both buttons; the click sound
/// plays before their callbacks.
/// </summary>
public class iGUISmartPrefab_TournamentEndPopupBase : SmartObjectBase, IDialog
{
	[HideInInspector]
	public iGUIPanel tournamentEndPopup;
	[HideInInspector]
	public iGUILabel placeLabel;
	[HideInInspector]
	public iGUILabel playersCountLabel;
	[HideInInspector]
	public iGUIButton crossButton;
	[HideInInspector]
	public iGUIButton shareButton;

	public iGUIElement GetRootElement()
	{
		return tournamentEndPopup;
	}

	public void OnShow()
	{
		GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.EpicWinPopup);
	}

	public void OnHide()
	{
	}

	protected override void Init()
	{
		crossButton.clickCallback += PlayClickSound;
		shareButton.clickCallback += PlayClickSound;
	}

	/// <summary>
	/// Shows the tournament as it stands now, so call it once the fishing has stopped.
	/// </summary>
	public virtual void SetTournament(TournamentInstance tournament)
	{
		tournamentEndPopup.label.text = tournament.Tournament.XmlModel.Name;
		// PlayerPlace is zero-based; the popup counts places from 1.
		placeLabel.label.text = (tournament.PlayerPlace + 1).ToString();
		playersCountLabel.label.text = tournament.CompetitorsCount.ToString();
	}

	public void AddDismissTapCallback(iGUIEventCallback callback)
	{
		crossButton.clickCallback += callback;
	}

	public void AddShareTapCallback(iGUIEventCallback callback)
	{
		shareButton.clickCallback += callback;
	}

	private void PlayClickSound(iGUIElement caller)
	{
		GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.ButtonClick);
	}
}
