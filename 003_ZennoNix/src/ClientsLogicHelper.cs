/*
 * Connects the clients panel to ClientsManager events and to the user profile's clients data.
 * SetGUIDirector subscribes three handlers to the game singleton, and Reset is the only place they
 * are removed. ShowUserCurrentClientsOnPanel fills the panel from the profile. Each slot it adds,
 * like each slot ClientReady adds, gets a callback into ShowServedClientScreen. Serving a client
 * updates the profile, then refreshes the count through MaxClientCountsUpdated, which also raises
 * ClientsPanelChanged.
 */
using ZennoNix;
using ZennoNix.Catalog;
using ZennoNix.UserProfile;
using System;
using Debug = IxleNor.Debug;

public class ClientsLogicHelper
{
    private static log4net.ILog LOG = log4net.LogManager.GetLogger(typeof(ClientsLogicHelper));
    private ClientsGUIDirector m_guiDirector;
    private string m_id;

    /// <summary>
    /// Raised with no arguments after the count display is refreshed or after a new client slot is
    /// added.
    /// </summary>
    public event Action ClientsPanelChanged;

	public ClientsLogicHelper(string id)
    {
        m_id = id;
        LOG.Debug("ClientsLogicHelper started: " + m_id);
    }

    public void SetGUIDirector(ClientsGUIDirector guiDirector)
    {
        Debug.Assert((guiDirector != null) && (m_guiDirector == null));

        // Each subscription here has a matching removal in Reset.
        GameObjectGameSingleton<ClientsManager>.GetInstance().MaxClientCountsUpdated += MaxClientCountsUpdated;
        GameObjectGameSingleton<ClientsManager>.GetInstance().ClientProgressUpdated += ClientProgressUpdated;
        GameObjectGameSingleton<ClientsManager>.GetInstance().ClientReady += ClientReady;

        m_guiDirector = guiDirector;
    }

    public void Reset()
    {
        GameObjectGameSingleton<ClientsManager>.GetInstance().MaxClientCountsUpdated -= MaxClientCountsUpdated;
        GameObjectGameSingleton<ClientsManager>.GetInstance().ClientProgressUpdated -= ClientProgressUpdated;
        GameObjectGameSingleton<ClientsManager>.GetInstance().ClientReady -= ClientReady;
    }

    public void ShowUserCurrentClientsOnPanel()
    {
        // The displayed count is the larger of the current and maximum counts; for example, 3
        // clients with a maximum of 5 shows 5.
        m_guiDirector.SetClientsCount(Math.Max(GameObjectGameSingleton<UserProfileManager>.GetInstance().Clients.GetClientsCount(), GameObjectGameSingleton<UserProfileManager>.GetInstance().Clients.GetClientsMaximumCount()));

        foreach (UPClient client in GameObjectGameSingleton<UserProfileManager>.GetInstance().GetProfile().Profile.Clients.Objects)
        {
            // Each profile entry holds a type with a count, so a count of 3 adds three separate
            // slots of that type.
            for (int i = 0; i < client.Count; i++)
            {
                m_guiDirector.SetNewClient(client.ClientType, (type, clientObject) => {
                    ShowServedClientScreen(type, clientObject);
                });
            }

        }
    }

    private void ShowServedClientScreen(ClientType clientType, object clientObject)
    {
        Debug.Assert(m_guiDirector != null);
        LOG.Debug("ClientsLogicHelper(" + m_id + "):ShowServedClientScreen");

        // Serving needs one unit of energy to be spendable; otherwise the method returns without a
        // sound or a screen.
        if (GameObjectSceneSingleton<ResourceSpendController>.GetInstance().CheckCanSpendEnergy(1))
        {
            int clientLevel = CatalogManager.Shared.ClientTypeManager.GetClientLevel(clientType);
            // Levels 1 to 5 each pick their own sound, and any other level, including 0 or
            // anything above 5, plays the sixth.
            if (clientLevel == 1) {
                GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.ServeClientMan1);
            } else if (clientLevel == 2) {
                GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.ServeClientMan2);
            } else if (clientLevel == 3) {
                GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.ServeClientMan3);
            } else if (clientLevel == 4) {
                GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.ServeClientMan4);
            } else if (clientLevel == 5) {
                GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.ServeClientMan5);
            } else {
                GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.ServeClientMan6);
            }

            Reward rewardToShow = clientType.Reward;
            // An event replaces the base reward when the type has events and a roll in [0, 1] is
            // at most EventChance, so a chance of 0.25 triggers on about a quarter of serves. The
            // integer Random.Range excludes its upper bound, so the index stays inside the array.
            if (clientType.PossibleEvents.Length > 0 && UnityEngine.Random.Range(0.0f, 1.0f) <= clientType.XmlModel.EventChance) {
                rewardToShow = clientType.PossibleEvents[UnityEngine.Random.Range(0, clientType.PossibleEvents.Length)];
            }

            // The profile changes only in the screen's confirm callback, and it uses the same
            // reward that was shown.
            m_guiDirector.ShowServedClientScreen(clientType.XmlModel.Title, rewardToShow, () =>
            {
                m_guiDirector.ServeClient(clientObject);
                GameObjectGameSingleton<UserProfileManager>.GetInstance().Clients.ServeClient(clientType, rewardToShow);
                // Reuses the event handler to refresh the display and raise ClientsPanelChanged
                // after the profile changes.
                MaxClientCountsUpdated(GameObjectGameSingleton<UserProfileManager>.GetInstance().Clients.GetClientsMaximumCount());
            });
        }
    }

    private void MaxClientCountsUpdated(int count)
    {
        // count is the new maximum, and the display shows whichever of the current count and count
        // is larger.
        m_guiDirector.SetClientsCount(Math.Max(GameObjectGameSingleton<UserProfileManager>.GetInstance().Clients.GetClientsCount(), count));

        if (ClientsPanelChanged != null)
            ClientsPanelChanged();
    }

    private void ClientProgressUpdated(int percent)
    {
        m_guiDirector.SetClientProgress(percent);
    }

    private void ClientReady(ClientType clientType)
    {
        m_guiDirector.SetNewClient(clientType, (type, clientObject) => {
            ShowServedClientScreen(type, clientObject);
        });

        if (ClientsPanelChanged != null)
            ClientsPanelChanged();
    }
}
