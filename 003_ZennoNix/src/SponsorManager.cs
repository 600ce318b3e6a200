/*
 * Turns catalog sponsors the player doesn't own into offers over time. Init gathers the
 * candidates, and Update rolls for each one once per configured period against its reputation
 * requirement and queues the winners. Callers poll IsNewSponsorAvailable, take a sponsor with
 * GetNewSponsor and pass it to ApplyNewSponsor, which flags it as new until MarkSponsorAsVisited
 * clears the flag.
 */
using System.Collections.Generic;
using System;
using ZennoNix.Catalog;
using IxleNor;
using ZennoNix.UserProfile;

public class SponsorManager : GameObjectGameSingleton<SponsorManager>
{
	Queue<Sponsor> m_newSponsors;
	DateTime m_lastCheck;
	bool m_initialized;
	List<Sponsor> m_potentialSponsors;
	TimeSpan m_checkPeriod;
	List<string> m_sponsorsShownWithHintNew;

	static log4net.ILog LOG = log4net.LogManager.GetLogger (typeof (SponsorManager));

	public SponsorManager ()
	{
	}

	protected override void InitSingletonInstance ()
	{
		Reset ();
		// TimeSpan.Parse throws on a malformed constant, so the format of the catalog value
		// matters here.
		m_checkPeriod = TimeSpan.Parse (CatalogManager.Shared.ConstantsManager.GetStringConstant ("const.sponsors_check_period"));
	}

	void Update ()
	{
		if (m_initialized) {
			if (DateTime.Now.Ticks - m_lastCheck.Ticks > m_checkPeriod.Ticks) {
				m_lastCheck = DateTime.Now;
				int reputation = UserProfileManager.GetInstance ().GetProfile ().Profile.Reputation;
				var readySponsors = new List <Sponsor> ();
				foreach (Sponsor s in m_potentialSponsors) {
					// Random.Range with ints excludes 500, so the chance is (reputation -
					// needed)/500 and becomes certain from a gap of 500 upward. For example,
					// reputation 150 against a requirement of 100 gives 50 in 500, a 10% chance
					// per check.
					if (reputation > s.XmlModel.ReputationNeeded && UnityEngine.Random.Range (0, 500) < reputation - s.XmlModel.ReputationNeeded) {
						readySponsors.Add (s);
					}
				}
				// Removal happens in this second loop because changing m_potentialSponsors inside
				// its own foreach would throw.
				foreach (Sponsor s in readySponsors) {
					LOG.Debug ("New Sponsor is ready: " + s.XmlModel.id);
					m_newSponsors.Enqueue (s);
					m_potentialSponsors.Remove (s);
				}
			}
		}
	}

	public void Init ()
	{
		LOG.Debug ("SponsorManager Init");
		Reset ();
		m_potentialSponsors = new List<Sponsor> (Array.FindAll (CatalogManager.Shared.SponsorsManager.GetAllSponsor (), sponsor => !UserProfileManager.GetInstance ().GetProfile ().Profile.Sponsors.IsObjectExists (sponsor.XmlModel.id)));
		// MinValue makes the first Update after Init run the check at once.
		m_lastCheck = DateTime.MinValue;
		m_initialized = true;
	}

	public void Reset ()
	{
		m_sponsorsShownWithHintNew = new List<string> ();
		m_newSponsors = new Queue<Sponsor> ();
		m_potentialSponsors = null;
		m_initialized = false;
	}

	public bool IsNewSponsorAvailable ()
	{
		return m_newSponsors.Count > 0;
	}

	public Sponsor GetNewSponsor ()
	{
		LOG.Debug ("GetNewSponsor");
		// Dequeue throws on an empty queue, so check IsNewSponsorAvailable first.
		return m_newSponsors.Dequeue ();
	}

	public void ApplyNewSponsor (Sponsor sponsor)
	{
		LOG.Debug ("ApplyNewSponsor");
		Debug.Assert (!UserProfileManager.GetInstance ().GetProfile ().Profile.Sponsors.IsObjectExists (sponsor.XmlModel.id));
		UserProfileManager.GetInstance ().Sponsors.AddNewSponsor (sponsor);
		m_sponsorsShownWithHintNew.Add (sponsor.XmlModel.id);
	}

	public bool ShouldShowSponsorAsNew (string sponsorId)
	{
		return m_sponsorsShownWithHintNew.Contains (sponsorId);
	}

	public void MarkSponsorAsVisited (string sponsorId)
	{
		Debug.Assert (m_sponsorsShownWithHintNew.Contains (sponsorId), "Can not MarkSponsorAsVisited twice or not new");
		m_sponsorsShownWithHintNew.Remove (sponsorId);
	}

}
