/*
 * Queues incoming friend requests and friend responses from ServerEventsManager and hands them to
 * callers one at a time. Init subscribes the two private handlers. They drop events already seen
 * by ID, settle some events on their own and enqueue the rest. A caller polls
 * IsFriendRequestsAvailable or IsFriendResponseAvailable, then takes an event with the matching
 * Fetch method, which marks it as in progress. It finishes the event with AcceptFriendRequest,
 * DeclineFriendRequest or ProcessFriendResponse, which clear that mark. Only one event of either
 * kind is in progress at a time, because both availability checks require both in-progress slots
 * to be empty.
 */
using System;
using ZennoNix.UserProfile;
using System.Collections.Generic;


public class FriendsManager
{
	private static FriendsManager _instance;
	private Queue<UPFriendRequestEvent> m_friendRequestEvents;
	/// <summary>
	/// Request handed out by FetchFriendRequestEvent and not yet finished, or null when there is
	/// none; while set it also blocks fetching of responses.
	/// </summary>
	private UPFriendRequestEvent m_processingFriendRequestEvents;
	private Queue<UPFriendResponseEvent> m_friendResponseEvents;
	/// <summary>
	/// Response handed out by FetchFriendResponseEvent and not yet finished, or null when there is
	/// none; while set it also blocks fetching of requests.
	/// </summary>
	private UPFriendResponseEvent m_processingFriendResponseEvents;
	private static log4net.ILog LOG = log4net.LogManager.GetLogger(typeof(FriendsManager));

	public static FriendsManager SharedInstance
	{
		get
		{
			return _instance ?? (_instance = new FriendsManager());
		}
	}

	/// <summary>
	/// Reset runs first and unsubscribes both handlers, so a repeated Init subscribes each handler
	/// once and starts with empty queues.
	/// </summary>
	public void Init()
	{
		LOG.Debug("FriendsManager Init");
		Reset();
		GameObjectGameSingleton<ServerEventsManager>.GetInstance().FriendRequestEventsHandler += FriendRequestEventsHandler;
		GameObjectGameSingleton<ServerEventsManager>.GetInstance().FriendResponseEventsHandler += FriendResponseEventsHandler;
	}

	/// <summary>
	/// Every queued event and both in-progress events are dropped here, and the handlers are
	/// removed so Init can add them again exactly once.
	/// </summary>
	public void Reset()
	{
		GameObjectGameSingleton<ServerEventsManager>.GetInstance().FriendRequestEventsHandler -= FriendRequestEventsHandler;
		GameObjectGameSingleton<ServerEventsManager>.GetInstance().FriendResponseEventsHandler -= FriendResponseEventsHandler;
		m_friendRequestEvents = new Queue<UPFriendRequestEvent>();
		m_friendResponseEvents = new Queue<UPFriendResponseEvent>();
		m_processingFriendResponseEvents = null;
		m_processingFriendRequestEvents = null;
	}

	/// <summary>
	/// Determines whether friend requests are available.
	/// </summary>
	/// <returns><c>true</c> if friend requests are available; otherwise, <c>false</c>.</returns>
	public bool IsFriendRequestsAvailable()
	{
		// True only when a request is queued and neither a request nor a response is in progress,
		// so requests and responses are handled strictly one after another.
		return (m_friendRequestEvents.Count > 0)
			&& (m_processingFriendResponseEvents == null)
			&& (m_processingFriendRequestEvents == null);
	}

	/// <summary>
	/// Determines whether friend response is available.
	/// </summary>
	/// <returns><c>true</c> if friend response is available; otherwise, <c>false</c>.</returns>
	public bool IsFriendResponseAvailable()
	{
		// Uses the same gate as IsFriendRequestsAvailable, so a queued response waits while a
		// request is being handled, and the other way round.
		return (m_friendResponseEvents.Count > 0) 
			&& (m_processingFriendResponseEvents == null) 
			&& (m_processingFriendRequestEvents == null);
	}

	/// <summary>
	/// Fetchs friend request event.
	/// </summary>
	/// <returns>The friend request event.</returns>
	public UPFriendRequestEvent FetchFriendRequestEvent()
	{
		// Callers must check IsFriendRequestsAvailable first, because Queue.Dequeue on an empty
		// queue throws InvalidOperationException.
		IxleNor.Debug.Assert(IsFriendRequestsAvailable());
		// The fetched event stays in the in-progress slot until Accept or Decline clears it, and
		// this keeps further fetches blocked.
		m_processingFriendRequestEvents = m_friendRequestEvents.Dequeue();
		return m_processingFriendRequestEvents;
	}

	/// <summary>
	/// Fetchs friend response event.
	/// </summary>
	/// <returns>The friend response event.</returns>
	public UPFriendResponseEvent FetchFriendResponseEvent()
	{
		// Callers must check IsFriendResponseAvailable first; the event stays in progress until
		// ProcessFriendResponse clears it.
		IxleNor.Debug.Assert(IsFriendResponseAvailable());
		m_processingFriendResponseEvents = m_friendResponseEvents.Dequeue();
		return m_processingFriendResponseEvents;
	}

	/// <summary>
	/// Accept the friend request.
	/// </summary>
	/// <param name="friendEvent">Friend event.</param>
	/// <param name="acceptedCallback">Accepted callback.</param>
	public void AcceptFriendRequest(UPFriendRequestEvent friendEvent, Action<UPFriend> acceptedCallback)
	{
		LOG.Debug("AcceptFriendRequest: " + friendEvent);
		// Builds an accepted response from the local user's friends data and posts it to the
		// requester's user ID.
		UPFriendResponseEvent eventPosted = GameObjectGameSingleton<UserProfileManager>.GetInstance().Friends.CreateFriendResponseEvent(true);
		GameObjectGameSingleton<ServerEventsManager>.GetInstance().PostCustomEvent(friendEvent.UserID, 
			eventPosted, 
			() => { 
				GameObjectGameSingleton<UserSessionManager>.GetInstance().GetUserProfiles(new string[] {friendEvent.UserID}, (request) => {
						IxleNor.Debug.Assert(request.Profiles.Length == 1, "Accepted friend profile has not created");
						var friend = GameObjectGameSingleton<UserProfileManager>.GetInstance().Friends.AddNewNeighbour(request.Profiles[0], friendEvent);
						// The slot is cleared only after the callback returns, so no other event
						// can be fetched from inside acceptedCallback.
						acceptedCallback(friend);
						m_processingFriendRequestEvents = null;
					}, 
					(requestError) => {
						// The slot is cleared before the assert, so a failed profile load still
						// releases the queues.
						m_processingFriendRequestEvents = null;
						IxleNor.Debug.Assert(false, "Can't request accepted friend profile: " + requestError.Code + "/" + requestError.ErrorDescription);
					});
			 },
			(error) => { 
				LOG.Error("Posting Friend Accept event has failed: " + error);
				// When the post fails, the request is only released: no profile is loaded and
				// acceptedCallback is never called.
				m_processingFriendRequestEvents = null;
			});
	}

	/// <summary>
	/// Decline the friend request.
	/// </summary>
	/// <param name="friendEvent">Friend event.</param>
	public void DeclineFriendRequest(UPFriendRequestEvent friendEvent)
	{
		LOG.Debug("DeclineFriendRequest: " + friendEvent);
		// Decline does not wait for the server. The response post and the event close both run
		// with empty callbacks, and the slot is cleared at once.
		UPFriendResponseEvent eventPosted = GameObjectGameSingleton<UserProfileManager>.GetInstance().Friends.CreateFriendResponseEvent(false);
		GameObjectGameSingleton<ServerEventsManager>.GetInstance().PostCustomEvent(friendEvent.UserID, 
			eventPosted, 
			() => { /*Do nothing*/ },
			(error) => { /*Do nothing*/ });
		GameObjectGameSingleton<ServerEventsManager>.GetInstance().CloseEvent(friendEvent, 
			() => { /*Do nothing*/ },
			() => { /*Do nothing*/ });
		m_processingFriendRequestEvents = null;
	}

	/// <summary>
	/// Processes the friend response.
	/// </summary>
	/// <param name="friendEvent">Friend event.</param>
	/// <param name="callback">Callback.</param>
	public void ProcessFriendResponse(UPFriendResponseEvent friendEvent, Action<UPFriend> callback)
	{
		LOG.Debug("ProcessFriendResponse: " + friendEvent);
		// An accepted response loads that user's profile and turns them into a neighbour. A
		// declined one removes the pending outgoing request and reports null.
		if (friendEvent.Accepted)
		{
			//Request Accepted friend profile
			GameObjectGameSingleton<UserSessionManager>.GetInstance().GetUserProfiles(new string[] { friendEvent.UserID }, 
				(request) => {
					IxleNor.Debug.Assert(request.Profiles.Length == 1, "Accepting friend profile has not created");
					var friend = GameObjectGameSingleton<UserProfileManager>.GetInstance().Friends.AddNewNeighbour(request.Profiles[0], friendEvent);
					callback(friend);
					// friendEvent must be the response returned by FetchFriendResponseEvent; the
					// slot is cleared only after this check.
					IxleNor.Debug.Assert(m_processingFriendResponseEvents.ID.Equals(friendEvent.ID), "Trying to process unexpected friend event: " + friendEvent.ID);
					m_processingFriendResponseEvents = null;
				}, 
				(requestError) => {
					m_processingFriendResponseEvents = null;
					IxleNor.Debug.Assert(false, "Can't request accepting friend profile: " + requestError.Code + "/" + requestError.ErrorDescription);
				});
		}
		else
		{
			GameObjectGameSingleton<UserProfileManager>.GetInstance().Friends.RemoveRequestedNeighbour(friendEvent);
			// For a decline the callback always receives null.
			callback(null);
			IxleNor.Debug.Assert(m_processingFriendResponseEvents.ID.Equals(friendEvent.ID), "Trying to process unexpected friend event: " + friendEvent.ID);
			m_processingFriendResponseEvents = null;
		}
	}

	/// <summary>
	/// Handles one server batch. An event whose ID is already queued or in progress is skipped, so
	/// a repeated delivery of the same request is handled once.
	/// </summary>
	private void FriendRequestEventsHandler(UPFriendRequestEvent[] friendEvents)
	{
		foreach (var friendEvent in friendEvents)
		{
			// Linear scan over a copy of the queue, made once for each incoming event.
			if (!Array.Exists(m_friendRequestEvents.ToArray(), obj => obj.ID.Equals(friendEvent.ID)))
			{
				if ((m_processingFriendRequestEvents == null) || (!m_processingFriendRequestEvents.ID.Equals(friendEvent.ID)))
				{
					// The request comes from someone already in the friends list, so it is
					// answered as accepted and closed without asking the user.
					if (GameObjectGameSingleton<UserProfileManager>.GetInstance().GetProfile().Profile.Friends.IsObjectExists(friendEvent.UserID))
					{
						LOG.Debug("Received friend request from the current neighbour: " + friendEvent);
						GameObjectGameSingleton<ServerEventsManager>.GetInstance().PostCustomEvent(friendEvent.UserID,
							GameObjectGameSingleton<UserProfileManager>.GetInstance().Friends.CreateFriendResponseEvent(true),
							() => { /*Do nothing*/ },
							(error) => { /*Do nothing*/ });
						GameObjectGameSingleton<ServerEventsManager>.GetInstance().CloseEvent(friendEvent, 
							() => { /*Do nothing*/ },
							() => { /*Do nothing*/ });
					}
					else if (GameObjectGameSingleton<UserProfileManager>.GetInstance().GetProfile().Profile.FriendRequests.IsObjectExists(friendEvent.UserID))
					{
						// The local user has already asked this sender, so both sides want the
						// friendship. An accepted response on the sender's behalf is posted to the
						// local user's own ID, an accepted response is sent to the sender, and the
						// request is closed.
						LOG.Debug("Received friend request from the current requested friend: " + friendEvent);
						GameObjectGameSingleton<ServerEventsManager>.GetInstance().PostCustomEvent(GameObjectGameSingleton<UserProfileManager>.GetInstance().GetProfile().UserId,
							UPFriendResponseEvent.Create(friendEvent.UserID, friendEvent.UserName, true),
							() => { /*Do nothing*/ },
							(error) => { /*Do nothing*/ });
						GameObjectGameSingleton<ServerEventsManager>.GetInstance().PostCustomEvent(friendEvent.UserID,
							GameObjectGameSingleton<UserProfileManager>.GetInstance().Friends.CreateFriendResponseEvent(true),
							() => { /*Do nothing*/ },
							(error) => { /*Do nothing*/ });
						GameObjectGameSingleton<ServerEventsManager>.GetInstance().CloseEvent(friendEvent, 
							() => { /*Do nothing*/ },
							() => { /*Do nothing*/ });
					}
					else
					{
						LOG.Debug("Received new friend request: " + friendEvent);
						// Only requests from users with no existing friendship or pending request
						// reach the queue for the user to decide on.
						m_friendRequestEvents.Enqueue(friendEvent);
					}
				}
			}
		}
	}

	/// <summary>
	/// Applies the same ID de-duplication against the queue and the in-progress slot as
	/// FriendRequestEventsHandler does, here for response events.
	/// </summary>
	private void FriendResponseEventsHandler(UPFriendResponseEvent[] friendEvents)
	{
		foreach (var friendEvent in friendEvents)
		{
			if (!Array.Exists(m_friendResponseEvents.ToArray(), obj => obj.ID.Equals(friendEvent.ID)))
			{
				if ((m_processingFriendResponseEvents == null) || (!m_processingFriendResponseEvents.ID.Equals(friendEvent.ID)))
				{
					// A response from someone who is already a friend needs no further action and
					// is only closed.
					if (GameObjectGameSingleton<UserProfileManager>.GetInstance().GetProfile().Profile.Friends.IsObjectExists(friendEvent.UserID))
					{
						LOG.Debug("Received friend response from a neighbour: " + friendEvent);
						GameObjectGameSingleton<ServerEventsManager>.GetInstance().CloseEvent(friendEvent, 
							() => { /*Do nothing*/ },
							() => { /*Do nothing*/ });
					}
					else if ( (!friendEvent.Accepted) && (!GameObjectGameSingleton<UserProfileManager>.GetInstance().GetProfile().Profile.FriendRequests.IsObjectExists(friendEvent.UserID)) )
					{
						// A decline from a user we have no pending request to is closed without
						// being queued; an accept in the same situation still falls through to the
						// queue.
						LOG.Debug("Received friend response from a not current requested friends and it is decline: " + friendEvent);
						GameObjectGameSingleton<ServerEventsManager>.GetInstance().CloseEvent(friendEvent,
							() => { /*Do nothing*/ },
							() => { /*Do nothing*/ });
					}
					else
					{
						LOG.Debug("Received new friend response: " + friendEvent);
						// All remaining responses wait in the queue for ProcessFriendResponse:
						// accepts, and declines of our own pending requests.
						m_friendResponseEvents.Enqueue(friendEvent);
					}
				}
			}
		}
	}
}
