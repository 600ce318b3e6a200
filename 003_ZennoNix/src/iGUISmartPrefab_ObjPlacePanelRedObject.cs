/*
 * Renders one leaderboard row for a competitor: name, place image or number, score and background
 * colour. SetCompetitor is the entry point and calls the four private setters. A competitor with
 * no Profile is treated as the local player.
 */
using iGUI;
using UnityEngine;

public class iGUISmartPrefab_ObjPlacePanelRedObject : SmartObjectBase
{
	[HideInInspector]
	public iGUIContainer container1;

	[HideInInspector]
	public iGUIPanel objPlacePanelRedObjectPanel;

	[HideInInspector]
	public iGUIImage imagePlace1;

	[HideInInspector]
	public iGUIImage imagePlace2;

	[HideInInspector]
	public iGUIImage imagePlace3;

	[HideInInspector]
	public iGUILabel labelName;

	[HideInInspector]
	public iGUILabel labelScore;

	[HideInInspector]
	public iGUILabel labelPlace;

	[HideInInspector]
	public iGUIPanel containerRedBackground;

	[HideInInspector]
	public iGUIPanel containerBlueBackground;

	public void SetCompetitor(Minigame.CompetitorInstance competitor, int place, bool speciesCountTournament)
	{
		SetName(competitor);
		SetPlace(place);
		SetPoints(competitor, speciesCountTournament);
		// A null Profile selects the blue background; every other competitor gets red.
		SetBackground(competitor.Profile == null);
	}

	private void SetBackground(bool isPlayer)
	{
		if (isPlayer)
		{
			containerRedBackground.enabled = false;
			containerBlueBackground.enabled = true;
		}
		else
		{
			containerRedBackground.enabled = true;
			containerBlueBackground.enabled = false;
		}
	}

	private void SetName(Minigame.CompetitorInstance competitor)
	{
		string text = string.Empty;
		if (competitor.Profile == null)
		{
			// The local player's name is read from the user profile manager.
			text = GameObjectGameSingleton<UserProfileManager>.GetInstance().GetProfile().Profile.Name;
		}
		else
		{
			text = competitor.Profile.Name;
		}
		labelName.label.text = text;
	}

	private void SetPoints(Minigame.CompetitorInstance competitor, bool speciesCountTournament)
	{
		string text;
		// Species-count scores print as whole numbers. Other scores print with one decimal and a
		// lbs suffix, so 12.36 gives 12.4 lbs.
		if (speciesCountTournament)
		{
			text = "{0:F0}";
		}
		else
		{
			text = "{0:F1} lbs";
		}
		labelScore.label.text = string.Format(text, competitor.Points);
	}

	/// <summary>
	/// place is zero-based. Values 0 to 2 turn on one of the three place images, and any other
	/// value shows the label with place plus one, so 3 shows 4.
	/// </summary>
	private void SetPlace(int place)
	{
		if (place == 0)
		{
			imagePlace1.enabled = true;
		}
		else if (place == 1)
		{
			imagePlace2.enabled = true;
		}
		else if (place == 2)
		{
			imagePlace3.enabled = true;
		}
		else
		{
			labelPlace.enabled = true;
			labelPlace.label.text = (place + 1).ToString();
		}
	}
}
