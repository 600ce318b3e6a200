/*
 * Tracks the clients waiting in the profile and schedules the next arrival through
 * Profile.LastClient. Capacity is the sum of every MaximumClientsBonus on buildings on the field
 * and lakes, and the client count is the sum of UPClient.Count. When the count reaches capacity,
 * LastClient is set to DateTime.MaxValue, and it is restarted once a place frees up. The
 * attraction methods rank Profile.Attraction against the MinimumAttraction thresholds of the
 * catalog client types.
 */
using System;
using System.Linq;
using log4net;
using ZennoNix.Catalog;
using IxleNor;

namespace ZennoNix.UserProfile
{
    public class UserProfileClientsManager
    {
        private static readonly ILog LOG = LogManager.GetLogger(typeof(UserProfileClientsManager));

        private UserProfileManager m_manager;
        public UPProfile Profile { get; set; }
        private TimeSpan m_updatePeriod;

        public UserProfileClientsManager(UserProfileManager manager)
        {
            m_manager = manager;
            // Parsed once at construction; TimeSpan.Parse throws if the constant is not a valid
            // time span.
            m_updatePeriod = TimeSpan.Parse(CatalogManager.Shared.ConstantsManager.GetStringConstant("const.clients_update_period"));
        }

        /// <summary>
        /// With no buildings carrying MaximumClientsBonus the capacity is 0, which stops generation
        /// in the methods below.
        /// </summary>
        public int GetClientsMaximumCount()
        {
            int count = 0;
            Action<UPBuilding> auctionHouseCounter = delegate(UPBuilding building)
            {
                foreach (object ability in building.Type.Abilities)
                {
                    if (ability is MaximumClientsBonus)
                    {
                        count += ((MaximumClientsBonus) ability).Value;
                    }
                }
            };

            foreach (UPBuilding building in Profile.Field.Buildings.Objects)
            {
                auctionHouseCounter(building);
            }
            foreach (UPLake lake in Profile.Lakes.Objects)
            {
                foreach (UPBuilding building in lake.Buildings.Objects)
                {
                    auctionHouseCounter(building);
                }
            }
            return count;
        }

        public int GetClientsCount()
        {
            // Sums Count over all client entries; an empty list gives 0.
            return Profile.Clients.Objects.Aggregate(0, (sum, client) => sum + client.Count);
        }

        public int GetAttractionLevel()
        {
            // The level is how many client types have a threshold at or below the attraction. For
            // example, thresholds 0, 100 and 250 with attraction 120 give level 2.
            return Array.FindAll(CatalogManager.Shared.ClientTypeManager.GetAllClientTypes(),
                                 clientType => clientType.XmlModel.MinimumAttraction <= Profile.Attraction).Length;
        }

        public int GetAttractionLevelMinValue()
        {
            // Returns the highest threshold already reached, 100 in the same example. It needs at
            // least one client type to be reached.
            return (int)Array.FindAll(CatalogManager.Shared.ClientTypeManager.GetAllClientTypes(),
                                      clientType =>
                                      clientType.XmlModel.MinimumAttraction <= Profile.Attraction).Max(clientType => clientType.XmlModel.MinimumAttraction);
        }

        public int GetAttractionLevelMaxValue()
        {
            ClientType[] client =
                Array.FindAll(CatalogManager.Shared.ClientTypeManager.GetAllClientTypes(),
                              clientType => clientType.XmlModel.MinimumAttraction > Profile.Attraction);

            // Returns the lowest threshold not yet reached, 250 in the example, or -1 when every
            // threshold is reached.
            return client.Length == 0 ? -1 : (int)client.Min(clientType => clientType.XmlModel.MinimumAttraction);
        }

        public Catalog.XMLModel.Asset GetAttractionLevelPicture(int minAttractionLevel)
        {
            // Looks up the client type whose threshold equals the argument exactly, such as a
            // value from GetAttractionLevelMinValue.
            return Array.Find(CatalogManager.Shared.ClientTypeManager.GetAllClientTypes(),
                              clientType => clientType.XmlModel.MinimumAttraction == minAttractionLevel).
                                                       XmlModel.AttractionLevelPicture;
        }

        public void PutNewClient(ClientType clientType)
        {
            LOG.Debug("PutNewClient: " + clientType.XmlModel.id);
            GameObjectGameSingleton<UserProfileManager>.GetInstance().BeginUpdate();

            if (Profile.Clients.IsObjectExists(clientType.XmlModel.id))
            {
                Profile.Clients.GetObjectByIdentifier(clientType.XmlModel.id).Count++;
            }
            else
            {
                Profile.Clients.AddObject(new UPClient(clientType));
            }

            // While there is still room, the next arrival is scheduled. A LastClient in the
            // future, such as DateTime.MaxValue after the queue was full, restarts from now.
            // Otherwise LastClient advances by one update period, from t to t plus the period.
            if (GetClientsMaximumCount() > GetClientsCount())
            {
                if (Profile.LastClient.Ticks > MainTimer.Now.Ticks)
                {
                    Profile.LastClient = MainTimer.Now;
                }
                else
                {
                    Profile.LastClient = Profile.LastClient.AddTicks(m_updatePeriod.Ticks);
                }
            }
            else
            {
                // DateTime.MaxValue marks a full queue, so no further client is due.
                Profile.LastClient = DateTime.MaxValue;
            }
            LOG.Debug("PutNewClient: new LastClient time value: " + Profile.LastClient);
            GameObjectGameSingleton<UserProfileManager>.GetInstance().UpdateProfile();
            GameObjectGameSingleton<UserProfileManager>.GetInstance().EndUpdate();
        }

        public void ServeClient(ClientType clientType, Reward reward)
        {
            LOG.Debug("ServeClient: " + clientType.XmlModel.id);
            GameObjectGameSingleton<UserProfileManager>.GetInstance().BeginUpdate();
            // The client type must be present with a positive count.
            IxleNor.Debug.Assert(Profile.Clients.IsObjectExists(clientType.XmlModel.id) &&
                                    Profile.Clients.GetObjectByIdentifier(clientType.XmlModel.id).Count > 0);
            Profile.Clients.GetObjectByIdentifier(clientType.XmlModel.id).Count--;
            // A count of zero removes the entry, so IsObjectExists means at least one client of
            // that type waits.
            if(Profile.Clients.GetObjectByIdentifier(clientType.XmlModel.id).Count == 0)
            {
                Profile.Clients.RemoveObjectByIdentifier(clientType.XmlModel.id);
            }
            m_manager.Inventory.ReceiveReward(reward);
            GameObjectGameSingleton<UserProfileManager>.GetInstance().Resource.ChangeEnergy(-ProfileManagerConstants.EnergyCostForServeClient);

            // A difference of exactly 1 after serving means the queue was full, with LastClient at
            // MaxValue. The timer therefore restarts from now.
            if (GetClientsMaximumCount() - GetClientsCount() == 1)
            {
                Profile.LastClient = MainTimer.Now;
            }
            LOG.Debug("ServeClient: new LastClient time value: " + Profile.LastClient);

            GameEventsManager.SharedInstance.OnClientWasServed(clientType);
            GameObjectGameSingleton<UserProfileManager>.GetInstance().UpdateProfile();
            GameObjectGameSingleton<UserProfileManager>.GetInstance().EndUpdate();
        }

        /// <summary>
        /// Re-evaluates generation after capacity or count changes. Unlike PutNewClient, it never
        /// advances a LastClient that is already in the past.
        /// </summary>
        public void StartOrStopClientsGeneration()
        {
            LOG.Debug("StartClientsGeneration: " + Profile.LastClient);
            if (GetClientsMaximumCount() > GetClientsCount())
            {
                if (Profile.LastClient.Ticks > MainTimer.Now.Ticks)
                {
                    Profile.LastClient = MainTimer.Now;
                }
            }
            else
            {
                Profile.LastClient = DateTime.MaxValue;
            }
            LOG.Debug("StartOrStopClientsGeneration new LastClient time value: " + Profile.LastClient);
            GameObjectGameSingleton<UserProfileManager>.GetInstance().UpdateProfile();
        }
    }
}
