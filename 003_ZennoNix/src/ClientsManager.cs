/*
 * Spawns clients over time from a timer kept in the user profile, limited to the free client
 * slots. Each frame, Update measures the time since the profile's last-client timestamp. Whole
 * update periods become new clients, and the remainder becomes a percentage sent through
 * ClientProgressUpdated. GenerateNewClients picks client types by attraction weights and raises
 * ClientReady for each one. Init must run before Update does any work, and it subscribes to
 * profile updates so that a change in the maximum client count is reported.
 */
using System;
using System.Collections.Generic;
using ZennoNix.Catalog;
using UnityEngine;
using ZennoNix;
using ZennoNix.UserProfile;

public class ClientsManager : GameObjectGameSingleton<ClientsManager>
{
    public event Action<int> MaxClientCountsUpdated;
    public event Action<int> ClientProgressUpdated;
    public event Action<ClientType> ClientReady;
    /// <summary>
    /// Stays false until Init runs, and Reset clears it again; while it is false, Update returns at
    /// once.
    /// </summary>
    private bool m_initialized = false;
    private int m_previousMaxClientsCount = 0;
    private int m_lastClientProgress = 0;

    private TimeSpan m_updatePeriod;
    private static readonly log4net.ILog LOG = log4net.LogManager.GetLogger(typeof(ClientsManager));


    protected override void InitSingletonInstance()
    {
        Reset();
        // The period must be positive, because Update divides tick counts by it. TimeSpan.Parse
        // throws if the constant is malformed.
        m_updatePeriod = TimeSpan.Parse(CatalogManager.Shared.ConstantsManager.GetStringConstant("const.clients_update_period"));
        m_lastClientProgress = 0;
    }

    void Update()
    {
        if (m_initialized == false)
            return;

        long timeDiff = MainTimer.Now.Ticks - GameObjectGameSingleton<UserProfileManager>.GetInstance().GetProfile().Profile.LastClient.Ticks;
        if (timeDiff <= 0L)
            return;

        // Example: with a 10-minute period and 25 minutes elapsed, 2 clients are due and progress
        // is 100 * 5 / 10 = 50.
        int needNewClients = (int)(timeDiff / m_updatePeriod.Ticks);
        int progress = (int)(100L * (timeDiff % m_updatePeriod.Ticks) / m_updatePeriod.Ticks);

        if (needNewClients > 0)
        {
            int clientsSlotsCount = GameObjectGameSingleton<UserProfileManager>.GetInstance().Clients.GetClientsMaximumCount();
            int clientsCount = GameObjectGameSingleton<UserProfileManager>.GetInstance().Clients.GetClientsCount();

            int freeClientsSlotsCount = clientsSlotsCount - clientsCount;

            if (freeClientsSlotsCount > 0)
            {
                // Only the smaller of due clients and free slots is generated, so the profile
                // never goes past its maximum here.
                GenerateNewClients(needNewClients <= freeClientsSlotsCount ? needNewClients : freeClientsSlotsCount);
            }
        }

        if (ClientProgressUpdated != null)
        {
            // After spawning, progress is reported only while slots are still free, so the value
            // stops changing once the roster is full. Because an event fires only on a change, a
            // progress of 0 right after start raises nothing.
            if (needNewClients == 0 || (needNewClients > 0 && GameObjectGameSingleton<UserProfileManager>.GetInstance().Clients.GetClientsCount() < GameObjectGameSingleton<UserProfileManager>.GetInstance().Clients.GetClientsMaximumCount()))
            {
                if (m_lastClientProgress != progress)
                {
                    m_lastClientProgress = progress;
                    ClientProgressUpdated(progress);
                }
            }
        }
    }

    public void Init()
    {
        LOG.Debug("ClientsManager Init");

        Reset();
        m_previousMaxClientsCount = GameObjectGameSingleton<UserProfileManager>.GetInstance().Clients.GetClientsMaximumCount();

        // Init calls Reset first, which removes any existing handler, so calling Init more than
        // once still leaves a single subscription.
        GameEventsManager.SharedInstance.UserProfileWasUpdated += UserProfileWasUpdated;

        m_initialized = true;
    }

    public void Reset()
    {
        GameEventsManager.SharedInstance.UserProfileWasUpdated -= UserProfileWasUpdated;
        m_previousMaxClientsCount = -1;
        m_initialized = false;
    }

    private void UserProfileWasUpdated(UPProfile profile)
    {
        int newMaxClientsCount = GameObjectGameSingleton<UserProfileManager>.GetInstance().Clients.GetClientsMaximumCount();
        // Only a change in the maximum raises the event and restarts or stops generation. Other
        // profile updates are ignored.
        if (m_previousMaxClientsCount != newMaxClientsCount)
        {
            LOG.Debug("UserProfileWasUpdated: " + m_previousMaxClientsCount + "/" + newMaxClientsCount);
            if (MaxClientCountsUpdated != null)
            {
                MaxClientCountsUpdated(newMaxClientsCount);
            }

            m_previousMaxClientsCount = newMaxClientsCount;

            // Start generating clients if needed
            GameObjectGameSingleton<UserProfileManager>.GetInstance().Clients.StartOrStopClientsGeneration();
        }
    }

    private void GenerateNewClients(int count)
    {
        LOG.Debug("GenerateNewClients: " + count);

        float attraction = GameObjectGameSingleton<UserProfileManager>.GetInstance().GetProfile().Profile.Attraction;
        var weights = new Dictionary<ClientType, float>();
        foreach (ClientType clientType in CatalogManager.Shared.ClientTypeManager.GetAllClientTypes())
        {
            if (attraction > clientType.XmlModel.MinimumAttraction)
                weights.Add(clientType, (attraction - clientType.XmlModel.MinimumAttraction) * clientType.XmlModel.NumberCoefficient);
        }

        for (int i = 0; i < count; i++)
        {
            ClientType selectedClientType = SelectFromDictionary<ClientType>.SelectRandomKey(weights);
            GameObjectGameSingleton<UserProfileManager>.GetInstance().Clients.PutNewClient(selectedClientType);

            // notify "UI"
            if (ClientReady != null) ClientReady(selectedClientType);
        }
    }

}
