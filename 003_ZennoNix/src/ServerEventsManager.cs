/*
 * Polls the server for user events and passes them, grouped by type, to subscribers. Update starts
 * a chain once more than 60 seconds have passed, the profile is initialized and the session is
 * authorized. Each step puts its result in a Hashtable and calls CompleteEventHandler, which moves
 * ExecutedCommand from RequestEvents through ParseEvents, ProcessEvents and HandleEvents, then
 * back to Idle. Failures return to Idle through FailedEventHandler. Before events are raised,
 * stale duplicates and tournament events are closed on the server and dropped from the batch.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using log4net;
using ZennoNix;
using ZennoNix.Common;
using ZennoNix.UserProfile;
public class ServerEventsManager : GameObjectGameSingleton<ServerEventsManager> {
    private static ILog LOG = LogManager.GetLogger(typeof(ServerEventsManager));
    /// <summary>
    /// The step currently running. Idle means no chain is in progress, and it is the only state in
    /// which a new poll may start.
    /// </summary>
    private enum Command
    {
        Idle,
        RequestEvents,
        ParseEvents,
        ProcessEvents,
        HandleEvents
    }
    

    private ServerEventsManager.Command ExecutedCommand { get; set; }
    /// <summary>
    /// Poll period in seconds; Update compares elapsed TotalSeconds against it and
    /// ForceRequestEvents subtracts it.
    /// </summary>
    private const int _eventsFetchPeriod = 60;
    private DateTime m_lastEventFetchTime;

    public event Action<UPLoginEvent[]> LoginEventsHandler;

    public event Action<UPItemPurchasedEvent[]> ItemPurchasedEventsHandler;

    public event Action<UPPurchaseFailedEvent[]> PurchaseFailedEventsHandler;

    public event Action<UPChatMessageEvent[]> ChatMessageEventsHandler;

    public event Action<UPFriendRequestEvent[]> FriendRequestEventsHandler;

    public event Action<UPFriendResponseEvent[]> FriendResponseEventsHandler;

    protected override void InitSingletonInstance()
    {
        // Starting the clock here means the first automatic poll happens one full period after
        // initialization, unless ForceRequestEvents pulls it forward.
        m_lastEventFetchTime = DateTime.Now;
    }

    void Update()
    {
        if (GameObjectGameSingleton<UserProfileManager>.GetInstance().IsInitialized()
            && GameObjectGameSingleton<UserSessionManager>.GetInstance().AuthState.Equals(ServicesInteractionManager.AuthorizationState.Authorized))
        {
            if (ExecutedCommand.Equals(ServerEventsManager.Command.Idle))
            {
                if (DateTime.Now.Subtract(m_lastEventFetchTime).TotalSeconds > _eventsFetchPeriod)
                {
                    // The timestamp is reset before the request is sent, so the next period counts
                    // from when this poll started, not from when it finished.
                    m_lastEventFetchTime = DateTime.Now;
                    RunCommand(ServerEventsManager.Command.RequestEvents, null);
                }
            }
        }
    }

    /// <summary>
    /// ExecutedCommand still names the step that just finished, so the switch picks the next step
    /// from it. HandleEvents and any unexpected state end the chain at Idle.
    /// </summary>
    private void CompleteEventHandler(Hashtable context)
    {
        switch (this.ExecutedCommand)
        {
            case ServerEventsManager.Command.RequestEvents:
                RunCommand(ServerEventsManager.Command.ParseEvents, context);
                break;
            case ServerEventsManager.Command.ParseEvents:
                RunCommand(ServerEventsManager.Command.ProcessEvents, context);
                break;
            case ServerEventsManager.Command.ProcessEvents:
                RunCommand(ServerEventsManager.Command.HandleEvents, context);
                break;
            case ServerEventsManager.Command.HandleEvents:
                this.ExecutedCommand = ServerEventsManager.Command.Idle;
                break;
            default:
                this.ExecutedCommand = ServerEventsManager.Command.Idle;
                break;
        }
    }

    /// <summary>
    /// The context is ignored. Returning to Idle lets Update poll again once the period has passed
    /// since the last fetch time.
    /// </summary>
    private void FailedEventHandler(Hashtable context)
    {
        LOG.DebugFormat("ServerEventsManager::FailedEventHandler, command: {0}", ExecutedCommand);
        this.ExecutedCommand = ServerEventsManager.Command.Idle;
    }

    /// <summary>
    /// ExecutedCommand is set before the step runs because the step's own callbacks call
    /// CompleteEventHandler, which chooses what follows from this value.
    /// </summary>
    private void RunCommand(Command command, Hashtable context)
    {
        this.ExecutedCommand = command;
        switch (command)
        {
            case ServerEventsManager.Command.RequestEvents:
                RequestEvents();
                break;
            case ServerEventsManager.Command.ParseEvents:
                // Each step asserts the context shape it needs: a JSON string under "eventsJSON"
                // for parsing, and a UPEvent array under "events" for the later steps.
                IxleNor.Debug.Assert(context != null && context.ContainsKey("eventsJSON") && (context["eventsJSON"] is string));
                ParseEvents(context);
                break;
            case ServerEventsManager.Command.ProcessEvents:
                IxleNor.Debug.Assert(context != null && context.ContainsKey("events") && (context["events"] is UPEvent[]));
                ProcessEvents(context);
                break;
            case ServerEventsManager.Command.HandleEvents:
                IxleNor.Debug.Assert(context != null && context.ContainsKey("events") && (context["events"] is UPEvent[]));
                HandleEvents(context);
                break;
            default:
                this.ExecutedCommand = ServerEventsManager.Command.Idle;
                break;
        }
    }

    private void RequestEvents()
    {
        LOG.DebugFormat("RequestEvents");
        // Both callbacks run when the server answers. Until then ExecutedCommand stays at
        // RequestEvents, so Update starts no new poll.
        ServerAPIManager.GetInstance().RequestEvents(
            (string response) =>
            {
                Hashtable context = new Hashtable();
                context.Add("eventsJSON", response);
                CompleteEventHandler(context);
            },
            (ServerAPIManager.ErrorCode error) =>
            {
                LOG.DebugFormat("RequestEvents Failed: {0}", error);
                // If the connection was lost and no internet is available, the chain stays at
                // RequestEvents. It returns to Idle only if InternetManager reports that the
                // internet is back.
                if ((error == ServerAPIManager.ErrorCode.LostConnection) && !NetworkHelper.IsInternetAvailable())
                {
                    InternetManager.GetInstance().OnInternetLost(
                        (bool isInternetAvailable) =>
                        {
                            if (isInternetAvailable)
                            {
                                FailedEventHandler(null);
                            }
                            else
                            {
                                //do nothing, InternetManager gonna show no connection popup and kill the app.
                            }
                        }
                    );
                }
                else
                {
                    FailedEventHandler(null);
                }
            }
        );
    }

    private void ParseEvents(Hashtable context)
    {
        LOG.DebugFormat("ParseEvents");
        IxleNor.Debug.Assert(context != null && context.ContainsKey("eventsJSON") && (context["eventsJSON"] is string));
        Hashtable contextNew = new Hashtable();
        // Any exception thrown here or later in the chain is logged and the chain returns to Idle,
        // so polling continues.
        try
        {
            UPEvent[] events = UPEvent.DeserializeFromJSON((string)context["eventsJSON"]);
            LOG.DebugFormat("Parsed {0} events from the server.", events.Length);
            contextNew.Add("events", events);
            CompleteEventHandler(contextNew);
        }
        catch (Exception e)
        {
            LOG.ErrorFormat("ParseEvents chain failed: {0}", e);
            FailedEventHandler(null);
        }
    }

    /// <summary>
    /// Example: a batch holding logins at t1 and t2 plus one tournament event closes the t1 login
    /// and the tournament event, and passes only the t2 login on to HandleEvents.
    /// </summary>
    private void ProcessEvents(Hashtable context)
    {
        LOG.DebugFormat("ProcessEvents");
        IxleNor.Debug.Assert(context != null && context.ContainsKey("events") && (context["events"] is UPEvent[]));
        List<UPEvent> events = new List<UPEvent>((UPEvent[])context["events"]);
        List<UPEvent> eventsToClose = new List<UPEvent>(FindOldEvents(events));
        eventsToClose.AddRange(FindTournamentEvents(events));
        // CloseEvents only sends the requests and returns, so the events are dropped from the
        // local list whether or not the server confirms the close.
        CloseEvents(eventsToClose.ToArray());
        foreach (UPEvent evnt in eventsToClose)
        {
            // List.Remove deletes the first matching entry. Old-event and tournament selections
            // never overlap, because they select different event types.
            events.Remove(evnt);
        }
        Hashtable contextNew = new Hashtable();
        contextNew.Add("events", events.ToArray());
        CompleteEventHandler(contextNew);
    }

    private void HandleEvents(Hashtable context)
    {
        LOG.DebugFormat("HandleEvents");
        IxleNor.Debug.Assert(context != null && context.ContainsKey("events") && (context["events"] is UPEvent[]));
        UPEvent[] events = (UPEvent[])context["events"];

        // Each Array.ConvertAll cast requires every event with a given Type value to be an
        // instance of the matching subclass.
        UPLoginEvent[] loginEvents = Array.ConvertAll(Array.FindAll(events, x => x.Type == UPEvent.EventType.LoginEvent), x => (UPLoginEvent)x);
        if (LoginEventsHandler != null && loginEvents.Length > 0)
        {
            LoginEventsHandler(loginEvents);
        }

        UPItemPurchasedEvent[] itemPurchasedEvents = Array.ConvertAll(Array.FindAll(events, x => x.Type == UPEvent.EventType.ItemPurchasedEvent), x => (UPItemPurchasedEvent)x);
        // Unlike the login, chat and friend handlers, both purchase handlers are called even when
        // their array is empty.
        if (ItemPurchasedEventsHandler != null )
        {
            ItemPurchasedEventsHandler(itemPurchasedEvents);
        }

        UPPurchaseFailedEvent[] purchaseFailedEvents = Array.ConvertAll(Array.FindAll(events, x => x.Type == UPEvent.EventType.PurchaseFailedEvent), x => (UPPurchaseFailedEvent)x);
        if (PurchaseFailedEventsHandler != null)
        {
            PurchaseFailedEventsHandler(purchaseFailedEvents);
        }

        UPChatMessageEvent[] chatMessageEvents = Array.ConvertAll(Array.FindAll(events, x => x.Type == UPEvent.EventType.ChatMessageEvent), x => (UPChatMessageEvent)x);
        if (ChatMessageEventsHandler != null && chatMessageEvents.Length > 0)
        {
            ChatMessageEventsHandler(chatMessageEvents);
        }

        UPFriendRequestEvent[] friendRequestEvents = Array.ConvertAll(Array.FindAll(events, x => x.Type == UPEvent.EventType.FriendRequestEvent), x => (UPFriendRequestEvent)x);
        if (FriendRequestEventsHandler != null && friendRequestEvents.Length > 0)
        {
            FriendRequestEventsHandler(friendRequestEvents);
        }

        UPFriendResponseEvent[] friendResponseEvents = Array.ConvertAll(Array.FindAll(events, x => x.Type == UPEvent.EventType.FriendResponseEvent), x => (UPFriendResponseEvent)x);
        if (FriendResponseEventsHandler != null && friendResponseEvents.Length > 0)
        {
            FriendResponseEventsHandler(friendResponseEvents);
        }

        // Passing null is enough here: with ExecutedCommand at HandleEvents, CompleteEventHandler
        // reads no context and just returns to Idle.
        CompleteEventHandler(null);
    }

    /// <summary>
    /// Sends one close request per event. Outcomes are only logged, and when the connection is lost
    /// with no internet, InternetManager is notified with a callback that does nothing.
    /// </summary>
    private void CloseEvents(UPEvent[] events)
    {
        foreach(UPEvent evnt in events)
        {
            ServerAPIManager.GetInstance().CloseEvent(evnt.ID,
                () =>
                {
                    LOG.DebugFormat("CloseEvents Successeded: {0}", evnt.ID);
                },
                (ServerAPIManager.ErrorCode error) =>
                {
                    LOG.DebugFormat("CloseEvents Failed: {0}", evnt.ID);
                    if ((error == ServerAPIManager.ErrorCode.LostConnection) && !NetworkHelper.IsInternetAvailable())
                    {
                        InternetManager.GetInstance().OnInternetLost(
                            (bool isInternetAvailable) => {}
                        );
                    }
                }
            );
        }
    }

    /// <summary>
    /// Selects events made redundant by others in the same batch. These are every login older than
    /// the newest login, and, for each user with several friend requests or several friend
    /// responses, all of them but the first in list order. Example: requests from user A at
    /// positions 0, 3 and 5 close positions 3 and 5 and keep 0.
    /// </summary>
    private UPEvent[] FindOldEvents(List<UPEvent> events)
    {
        List<UPEvent> eventsToClose = new List<UPEvent>();

        DateTime lastLoginTime = DateTime.MinValue;
        foreach(UPLoginEvent loginEvnt in events.FindAll(x => x.Type == UPEvent.EventType.LoginEvent))
        {
            if (lastLoginTime < loginEvnt.Time)
            {
                lastLoginTime = loginEvnt.Time;
            }
        }
        foreach(UPLoginEvent loginEvnt in events.FindAll(x => x.Type == UPEvent.EventType.LoginEvent))
        {
            // Logins sharing the newest time are all kept, because only strictly older ones are
            // closed.
            if (lastLoginTime > loginEvnt.Time)
            {
                eventsToClose.Add(loginEvnt);
            }
        }

        foreach(UPFriendRequestEvent friendEvent in events.FindAll(x => x.Type == UPEvent.EventType.FriendRequestEvent))
        {
            List<UPEvent> requestsForThisUser = events.FindAll(x => x.Type == UPEvent.EventType.FriendRequestEvent && ((UPFriendRequestEvent)x).UserID.Equals(friendEvent.UserID));
            if (requestsForThisUser.Count > 1)
            {
                // When the outer loop reaches the same user's second or later request, that user's
                // extras are already in eventsToClose, so they are not added again.
                UPEvent theSameEvent = eventsToClose.Find(x => x.Type == UPEvent.EventType.FriendRequestEvent && ((UPFriendRequestEvent)x).UserID.Equals(friendEvent.UserID));
                if (theSameEvent == null)
                    for(int i = 1; i < requestsForThisUser.Count; ++i)
                        eventsToClose.Add(requestsForThisUser[i]);
            } 
        }

        foreach(UPFriendResponseEvent friendEvent in events.FindAll(x => x.Type == UPEvent.EventType.FriendResponseEvent))
        {
            List<UPEvent> responsesForThisUser = events.FindAll(x => x.Type == UPEvent.EventType.FriendResponseEvent && ((UPFriendResponseEvent)x).UserID.Equals(friendEvent.UserID));
            if (responsesForThisUser.Count > 1)
            {
                UPEvent theSameEvent = eventsToClose.Find(x => x.Type == UPEvent.EventType.FriendResponseEvent && ((UPFriendResponseEvent)x).UserID.Equals(friendEvent.UserID));
                if (theSameEvent == null)
                    for(int i = 1; i < responsesForThisUser.Count; ++i)
                        eventsToClose.Add(responsesForThisUser[i]);
            }
        }

        return eventsToClose.ToArray();
    }

    /// <summary>
    /// Tournament events are always closed and never reach any subscriber.
    /// </summary>
    private UPEvent[] FindTournamentEvents(List<UPEvent> events)
    {
        return events.FindAll(evnt => evnt.Type == UPEvent.EventType.TournamentEvent).ToArray();
    }

    /// <summary>
    /// Sends no request itself. It backdates the last fetch time by one period, so Update starts a
    /// poll on a later frame once the elapsed time exceeds the period. It has no effect unless the
    /// chain is Idle and the session is authorized.
    /// </summary>
    public void ForceRequestEvents()
    {
        LOG.DebugFormat("ForceRequestEvents, current command: {0}", ExecutedCommand);
        if (GameObjectGameSingleton<UserProfileManager>.GetInstance().IsInitialized()
            && GameObjectGameSingleton<UserSessionManager>.GetInstance().AuthState.Equals(ServicesInteractionManager.AuthorizationState.Authorized))
        {
            if (ExecutedCommand.Equals(ServerEventsManager.Command.Idle))
            {
                m_lastEventFetchTime = DateTime.Now;
                m_lastEventFetchTime = m_lastEventFetchTime.Subtract(new TimeSpan(0, 0, _eventsFetchPeriod));
            }
        }
    }

    /// <summary>
    /// Enters the chain directly at ProcessEvents with only the login events. Older logins are
    /// closed, the newest reaches LoginEventsHandler, and the chain then ends at Idle. It runs
    /// whatever the current command is, and sets ExecutedCommand itself.
    /// </summary>
    public void ProcessEventsAfterLogin(UPEvent[] events)
    {
        Hashtable context = new Hashtable();
        UPEvent[] justLoggedInEvents = Array.FindAll(events, evnt => evnt.Type == UPEvent.EventType.LoginEvent);
        context.Add("events", justLoggedInEvents);
        RunCommand(ServerEventsManager.Command.ProcessEvents, context);
    }

    /// <summary>
    /// The event must be a custom event, which is asserted. When the connection is lost with no
    /// internet, PostEventFailed waits for InternetManager's answer and is then called whatever
    /// that answer is.
    /// </summary>
    public void PostCustomEvent(string userId, UPEvent evnt, Action PostEventSucceded, Action<ServerAPIManager.ErrorCode> PostEventFailed)
    {
        IxleNor.Debug.Assert(evnt.IsCustomEvent(), "PostCustomEvent must not processs NOT custom events.");
        ServerAPIManager.GetInstance().PostCustomEvent(
            userId,
            evnt.Serialize2JSON(),
            PostEventSucceded,
            (ServerAPIManager.ErrorCode error) =>
            {
                if ((error == ServerAPIManager.ErrorCode.LostConnection) && !NetworkHelper.IsInternetAvailable())
                {
                    InternetManager.GetInstance().OnInternetLost(
                        (bool isInternetAvailable) =>
                        {
                            PostEventFailed(error);
                        }
                    );
                }
                else
                {
                    PostEventFailed(error);
                }
            }
        );
    }

    /// <summary>
    /// Closes a single event outside the polling chain. When the connection is lost with no
    /// internet, the failure callback waits for InternetManager's answer.
    /// </summary>
    public void CloseEvent(UPEvent evnt, Action CloseEventSucceded, Action CloseEventFailed)
    {
        ServerAPIManager.GetInstance().CloseEvent(evnt.ID, CloseEventSucceded,
            (ServerAPIManager.ErrorCode error) =>
            {
                if ((error == ServerAPIManager.ErrorCode.LostConnection) && !NetworkHelper.IsInternetAvailable())
                {
                    InternetManager.GetInstance().OnInternetLost(
                        (bool isInternetAvailable) =>
                        {
                            CloseEventFailed();
                        }
                    );
                }
                else if (CloseEventFailed != null)
                {
                    CloseEventFailed();
                }
            }
        );
    }
}
