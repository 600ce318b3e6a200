/*
 * Drives the live tournament panel: once SetTournamentInstance stores a tournament, Update redraws
 * the countdown and the standings every frame. The standings table has six rows. Rows 1–3 show the
 * top three places, and rows 4–6 show a three-place window chosen around the local player, who is
 * the competitor with a null Profile. Row labels are found by field name through reflection, so
 * the labelPositionN, labelNameN and labelScoreN fields must keep those exact names for N from 1
 * to 6.
 */
using System;
using Minigame;
using ZennoNix;
using System.Reflection;
using UnityEngine;
using iGUI;

public class iGUISmartPrefab_FishingTournamentPanel : SmartObjectBase
{
	#region Fields
	[HideInInspector]
	public iGUIPanel fishingTournamentPanel;
	[HideInInspector]
	public iGUIButton buttonHide;
	[HideInInspector]
	public iGUILabel labelTotalPlayersCount;
	[HideInInspector]
	public iGUILabel timeLabel;
	[HideInInspector]
	public iGUILabel labelCondition;
	[HideInInspector]
	public iGUIContainer objSimpleClockObject;
	[HideInInspector]
	public iGUILabel labelPosition1;
	[HideInInspector]
	public iGUILabel labelName1;
	[HideInInspector]
	public iGUILabel labelScore1;
	[HideInInspector]
	public iGUILabel labelPosition2;
	[HideInInspector]
	public iGUILabel labelName2;
	[HideInInspector]
	public iGUILabel labelScore2;
	[HideInInspector]
	public iGUILabel labelPosition3;
	[HideInInspector]
	public iGUILabel labelName3;
	[HideInInspector]
	public iGUILabel labelScore3;
	[HideInInspector]
	public iGUILabel labelPosition4;
	[HideInInspector]
	public iGUILabel labelName4;
	[HideInInspector]
	public iGUILabel labelScore4;
	[HideInInspector]
	public iGUILabel labelPosition5;
	[HideInInspector]
	public iGUILabel labelName5;
	[HideInInspector]
	public iGUILabel labelScore5;
	[HideInInspector]
	public iGUILabel labelPosition6;
	[HideInInspector]
	public iGUILabel labelName6;
	[HideInInspector]
	public iGUILabel labelScore6;
	#endregion

	#region Private fields
	/// <summary>
	/// Null until SetTournamentInstance runs, and Update skips redrawing while it is null.
	/// </summary>
	TournamentInstance	m_tournament;
	#endregion

    #region Unity messages
	private void Update()
	{
		if (null != m_tournament)
		{
			RedrawTournament();
		}
	}
	#endregion

	#region Public methods
	public void SetTournamentInstance(TournamentInstance tournament)
	{
		m_tournament = tournament;
		// The condition text and competitor count are set once here; only the timer and standings
		// refresh each frame.
		labelCondition.label.text = tournament.VictoryConditionDescription;
		labelTotalPlayersCount.label.text = tournament.CompetitorsCount.ToString();
	}
	
    public void Show()
    {
        fishingTournamentPanel.enabled = true;
    }

    public void Hide()
    {
        fishingTournamentPanel.enabled = false;
    }
	#endregion
	
	#region Private methods
	private void RedrawTournament()
	{
		RedrawTimer();
		RedrawStandings();
	}

	private void RedrawTimer()
	{
		// The remaining time is truncated to whole seconds before formatting.
		timeLabel.label.text = iGUIZennoNixHelper.FormTimeStringWithSeconds(
			(int)m_tournament.TimeToFinish.TotalSeconds);
	}
	
	private void RedrawStandings()
	{
		CompetitorInstance[] standings = m_tournament.Standings;
		
		int playerPlace = GetPlayerPlace(standings);
		int secondPartFirstPlace = GetSecondPartFirstPlace(playerPlace, m_tournament.CompetitorsCount);
		
		//Top players first
		for(int i=0; i<3; ++i)
		{
			DisplayScore(i+1, i+1, standings[i]);
		}
		
		// Rows 4 to 6 of the table, which the window fills with consecutive places.
		int positionInTable = 4;
		//Next 3 players
		for (int i=secondPartFirstPlace-1; i<secondPartFirstPlace+2; ++i)
		{
			// Places beyond the competitor count get a blank, unhighlighted row.
			if (i<m_tournament.CompetitorsCount)
			{
				DisplayScore(positionInTable, i+1, standings[i]);
			}
			else
			{
				DisplayScore(positionInTable, i+1, null);
			}
			++positionInTable;
		}
	}
	
	private void DisplayScore(int positionInTable, int position, CompetitorInstance competitor)
	{
		// Until the profile manager is initialized, rows are left as they were.
		if (!UserProfileManager.GetInstance().IsInitialized())
		{
			return;
		}

		if (competitor == null)
		{
			SetValueForLabelWithName("labelPosition"+positionInTable.ToString(), string.Empty, false);
			SetValueForLabelWithName("labelName"+positionInTable.ToString(), string.Empty, false);
			SetValueForLabelWithName("labelScore"+positionInTable.ToString(), string.Empty, false);
			return;
		}
		
		ZennoNix.UserProfile.UPProfile profile = competitor.Profile;
		bool isYourProfile = false;
		// A null profile marks the local player: their own profile supplies the name, and the row
		// is highlighted.
		if (profile==null)
		{
			profile = UserProfileManager.GetInstance().GetProfile().Profile;
			isYourProfile = true;
		}
		
		SetValueForLabelWithName("labelPosition"+positionInTable.ToString(), position.ToString()+".", isYourProfile);
		SetValueForLabelWithName("labelName"+positionInTable.ToString(), profile.Name, isYourProfile);
        string scoreLabelFormat;
        // Species-count tournaments show points as a whole number, e.g. 7 gives "7". Any other
        // term shows one decimal and pounds, e.g. 12.34 gives "12.3 lbs".
        if (m_tournament.Tournament.VictoryTerm is ZennoNix.Catalog.SpeciesNumber)
        {
            scoreLabelFormat = "{0:F0}";
        }
        else
        {
            scoreLabelFormat = "{0:F1} lbs";
        }
		SetValueForLabelWithName("labelScore"+positionInTable.ToString(), string.Format(scoreLabelFormat, competitor.Points),
                                 isYourProfile);
	}
	
	/// <summary>
	/// Looks up a public field of this class by name and writes the text into it, tinting player
	/// rows pale yellow and all other rows white. A name with no matching field makes GetField
	/// return null, and the next line then throws.
	/// </summary>
	private void SetValueForLabelWithName(string labelName, string labelValue, bool player)
	{
		Type thisType = GetType();
		FieldInfo fildInfo = thisType.GetField(labelName);
		iGUILabel label = fildInfo.GetValue(this) as iGUILabel;
		
		label.label.text = labelValue;
		
		if (player)
			label.labelColor = new Color(1f, 1f, 0.5f, 1f);
		else
			label.labelColor = new Color(1f, 1f, 1f, 1f);
	}
	
	/// <summary>
	/// Returns the 1-based place of the first competitor with a null Profile, e.g. 7 when the
	/// player is seventh. If no entry has a null Profile it returns the array length, and it
	/// returns 0 for an empty array.
	/// </summary>
	private int GetPlayerPlace(CompetitorInstance[] standings)
	{
		int playerPlace = 0;
		foreach (CompetitorInstance competitor in standings)
		{
			++playerPlace;
			if (competitor.Profile == null)
			{
				break;
			}
		}
		return playerPlace;
	}
	
	/// <summary>
	/// Picks the first place of the lower window so the player sits in its middle row. The window
	/// is shifted up so it ends at the last place, and it never starts before place 4, which keeps
	/// the top three from repeating. Player 10 of 20 gives 9 (places 9–11), player 20 of 20 gives
	/// 18 (places 18–20), and player 2 gives 4 (places 4–6).
	/// </summary>
	private int GetSecondPartFirstPlace(int playerPlace, int competitorsCount)
	{
		int secondPartFirstPlace = playerPlace - 1;
		if (secondPartFirstPlace + 2 > competitorsCount)
		{
			secondPartFirstPlace = competitorsCount - 2;
		}
		
		if (secondPartFirstPlace < 4)
			secondPartFirstPlace = 4;

		return secondPartFirstPlace;
	}
	#endregion
}
