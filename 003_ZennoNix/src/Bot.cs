/*
 * Simulates one tournament competitor as a Unity component. While fishing, it uses the shared
 * catch generation logic to pick a fish, schedules when that fish counts as caught, and keeps it
 * in its tournament bag if its weight is under a level-based limit. Catch times are chained, so
 * each new time is added to the previous one rather than to the current time. After a long frame
 * gap, the Update loop therefore works through every fish whose time has passed. Only CreateBot
 * calls Initialize, so bots must be built through it.
 */
using System;
using System.Collections.Generic;
using Minigame;
using UnityEngine;
using log4net;

public class Bot : MonoBehaviour
{
	private int m_level;
	private ZennoNix.Catalog.Tournament m_tournament;
	/// <summary>
	/// A bot starts at rest, so Update does nothing until StartFishing is called.
	/// </summary>
	private BotState m_state = BotState.RESTING;
	private FishInstance m_fishToCatch = null;
	private TournamentBag m_bag;
	/// <summary>
	/// A value of zero ticks means no catch is scheduled yet, which StartCatching treats as "start
	/// counting from now".
	/// </summary>
	private System.DateTime m_catchFishAt = DateTime.UtcNow;

	private static ILog LOG = LogManager.GetLogger(typeof(Bot));


	private enum BotState
	{
		RESTING = 0,
		FISHING = 1
	}


	/// <summary>
	/// The GameObject is named after the profile so each bot can be told apart in the scene.
	/// </summary>
	public static Bot CreateBot(ZennoNix.UserProfile.UPProfile profile, ZennoNix.Catalog.Tournament tournament, TournamentBag bag)
	{
		GameObject go = new GameObject("Bot_" + profile.Name);
		Bot bot = go.AddComponent<Bot>();

		bot.Initialize(profile, tournament, bag);

		return bot;
	}


	private void Initialize(ZennoNix.UserProfile.UPProfile profile, ZennoNix.Catalog.Tournament tournament, TournamentBag bag)
	{
		m_bag = bag;
		m_level = profile.Level;
		m_tournament = tournament;
	}


	public void DestroyBot()
	{
		Destroy(this.gameObject);
	}
	

	// Use this for initialization
	void Start ()
	{
		// Resets to zero ticks so the first StartCatching schedules relative to the current time.
		m_catchFishAt = new DateTime(0);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (m_state == BotState.RESTING)
		{
			return;
		}

		// A null fish means fishing has just started or been restarted, so a first catch is
		// generated and scheduled.
		if (m_fishToCatch == null)
		{
			m_fishToCatch = GenerateFishToCatch();
			StartCatching();
		}

		// This is a loop rather than an if because a frame may come after several scheduled times
		// have passed. Each pass keeps or drops the current fish and then moves m_catchFishAt on
		// by a new delay.
		while (FishCought())
		{
			if (IsFishSmallToCatch(m_fishToCatch))
			{
				StoreFishInTournamentStats(m_fishToCatch);
			}

			m_fishToCatch = GenerateFishToCatch();
			StartCatching();
		}
	}


	public void StartFishing()
	{
		// The schedule and the pending fish are cleared only when coming from rest. Calling this
		// while already fishing keeps the current schedule.
		if (m_state == BotState.RESTING)
		{
			m_catchFishAt = new DateTime(0);
			m_fishToCatch = null;
		}
		m_state = BotState.FISHING;
	}


	public void StopFishing()
	{
		m_state = BotState.RESTING;
	}


	private FishInstance GenerateFishToCatch()
	{
		InventoryWrapper inventory = new BotInventoryWrapper(CreateWeightsForTournament(m_tournament), CreateRodLengthForTournament(m_tournament));
		FishingLocationWrapper location = new FishingLocationWrapper(m_tournament.FishingLocation);

		Catchable catchable = null;

		// The generator can return null or non-fish catches, and these are thrown away and rolled
		// again until a FishInstance appears.
		while (catchable == null || !(catchable is FishInstance))
		{
			catchable = CatchableGenerationLogic.GenerateCatchableToCatch(location, inventory, null, m_level, null, false);
		}

		return (FishInstance) catchable;
	}


	/// <summary>
	/// Builds species multipliers from the victory term. For the two single-species weight terms,
	/// the target species gets (level+10)/10 and every other species gets 1; at level 20 the target
	/// gets 3.0. For SpeciesNumber, species already in the bag get 1 and new ones get (level-7)/10;
	/// at level 17 that is 1.0. Any other term gives every species exp((level-3)*0.1); level 13
	/// gives about 2.718.
	/// </summary>
	private Dictionary<ZennoNix.Catalog.FishSpecies, float> CreateWeightsForTournament(ZennoNix.Catalog.Tournament tournament)
	{
		Dictionary<ZennoNix.Catalog.FishSpecies, float> weights = new Dictionary<ZennoNix.Catalog.FishSpecies, float>();

		foreach (ZennoNix.Catalog.FishSpecies specie in tournament.FishingLocation.FishSpeciesProbabilities.Multipliers.Keys)
		{
			if (tournament.VictoryTerm is ZennoNix.Catalog.HighestFishSpeciesWeight)
			{
				ZennoNix.Catalog.HighestFishSpeciesWeight victoryTerm = (ZennoNix.Catalog.HighestFishSpeciesWeight) tournament.VictoryTerm;
				ZennoNix.Catalog.FishSpecies targetSpecie = victoryTerm.FishSpecies;

				if (!targetSpecie.XmlModel.id.Equals(specie.XmlModel.id))
				{
					weights.Add(specie, 1);
				}
				else
				{
					weights.Add(specie, (m_level + 10) / 10f);
				}
			}
			else if (tournament.VictoryTerm is ZennoNix.Catalog.TotalFishSpeciesesWeight)
			{
				ZennoNix.Catalog.TotalFishSpeciesesWeight victoryTerm = (ZennoNix.Catalog.TotalFishSpeciesesWeight)tournament.VictoryTerm;
				ZennoNix.Catalog.FishSpecies targetSpecie = victoryTerm.FishSpecies;

				if (!targetSpecie.XmlModel.id.Equals(specie.XmlModel.id))
				{
					weights.Add(specie, 1);
				}
				else
				{
					weights.Add(specie, (m_level + 10) / 10f);
				}
			}
			else if (tournament.VictoryTerm is ZennoNix.Catalog.SpeciesNumber)
			{
				bool contains = false;

				// Only this bot's own bag is checked, so a species counts as new until this bot
				// has kept one.
				foreach (FishInstance fish in m_bag.Fishes)
				{
					if (fish.SpecieOfFish.XmlModel.id.Equals(specie.XmlModel.id))
					{
						weights.Add(specie, 1);
						contains = true;
						break;
					}
				}

				if (contains)
				{
					continue;
				}

				// This line is reached only when no fish of this species is in the bag.
				weights.Add(specie, (m_level - 7)/ 10f);
			}
			else
			{
				weights.Add(specie, Mathf.Exp((m_level - 3) * 0.1f));
			}
		}


		return weights;
	}


	/// <summary>
	/// Only TotalFishesWeight tournaments get a rod. Its length is 4 + 10*(level-3)/30, so level 9
	/// gives 4 + 60/30 = 6. Every other term returns 0, which BotInventoryWrapper reads as no rod.
	/// </summary>
	private float CreateRodLengthForTournament(ZennoNix.Catalog.Tournament tournament)
	{
		if (tournament.VictoryTerm is ZennoNix.Catalog.TotalFishesWeight)
		{
			return 4 + ((10) * (m_level - 3) / 30f);
		}

		return 0;
	}


	private void StartCatching()
	{
		// The delay is the bite time plus 2 plus two integer Random.Range(0, 15) rolls. Each roll
		// gives 0 to 14, so 2 to 30 seconds are added on top of the bite time.
		float time = CatchingLogic.CalculateBiteTimeForFishAndLocation(m_fishToCatch, new FishingLocationWrapper(m_tournament.FishingLocation), null) + 2 + UnityEngine.Random.Range(0, 15) + UnityEngine.Random.Range(0, 15);

		// The first catch is timed from now. Later catches are timed from the previous scheduled
		// time, so the catch rate does not depend on frame timing.
		if (m_catchFishAt.Ticks == 0)
		{
			m_catchFishAt = System.DateTime.UtcNow + System.TimeSpan.FromSeconds(time);
		}
		else
		{
			m_catchFishAt = m_catchFishAt + System.TimeSpan.FromSeconds(time);
		}
	}


	private bool FishCought()
	{
		// A catch counts only once the current time is strictly after the scheduled time.
		return System.DateTime.UtcNow.CompareTo(m_catchFishAt) > 0;
	}


	private bool IsFishSmallToCatch(FishInstance fish)
	{
		// The weight limit grows with level. At level 9 it is 2^-7 + 1 + 4.5 - 1, about 4.508, so
		// fish lighter than that are kept.
		float sizeMax = Mathf.Pow(2, m_level - 16) + Mathf.Pow(m_level / 9f, 3) + m_level / 2f - 1f;

		return fish.Weight < sizeMax;
	}


	private void StoreFishInTournamentStats(FishInstance fish)
	{
		LOG.Debug("Storing fish " + fish.Weight + " " + fish.SpecieOfFish.XmlModel.Name);

		m_bag.AddFish(fish);
	}
}
