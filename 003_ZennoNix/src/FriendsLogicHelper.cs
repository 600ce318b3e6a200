/*
 * Links the friends panel and its popups to the profile's friend data and to the friend-request
 * flows. ShowFBFriends fills the panel from the profile's friends and pending requests.
 * AddNewNeighbours passes the Facebook ids of people already friended or requested to
 * RequestHelper.RequestNewFriends, then posts one request event for each recipient. The dialog
 * methods show an incoming request or response and apply the player's choice through
 * FriendsManager. SetGUIDirector must be called before any other instance method except the two
 * availability checks, since those other methods use the director.
 */
using ZennoNix.FBDialogs;
using ZennoNix.UserProfile;
using System;
using System.Collections.Generic;
using System.Linq;
using ZennoNix.Catalog;

public class FriendsLogicHelper
{
    /// <summary>
    /// This avatar size is passed to every Facebook.GetUserAvatarUrl call in this class.
    /// </summary>
    private const int _avatarWidth = 67;
    private const int _avatarHeight = 60;

    private ZennoNix.FriendsGUIDirector m_guiDirector;

    /// <summary>
    /// Used only in the constructor's log line.
    /// </summary>
    private string m_id;

    private static readonly log4net.ILog LOG = log4net.LogManager.GetLogger(typeof(FriendsLogicHelper));

    public FriendsLogicHelper(string id)
    {
        m_id = id;
        LOG.Debug("FriendsLogicHelper started: " + m_id);
    }
    public void SetGUIDirector(ZennoNix.FriendsGUIDirector guiDirector)
    {
        // The assert expects exactly one call per instance. A second call would subscribe the same
        // handlers again.
        IxleNor.Debug.Assert(guiDirector != null && m_guiDirector == null);

        m_guiDirector = guiDirector;
        m_guiDirector.AddFriendClicked += AddNewNeighbours;
        m_guiDirector.PendingFriendClicked += PendingFriendClicked;
    }

    public void Reset()
    {
        // Dereferences the director, so it must run after SetGUIDirector. It removes exactly the
        // two handlers added there.
        m_guiDirector.AddFriendClicked -= AddNewNeighbours;
        m_guiDirector.PendingFriendClicked -= PendingFriendClicked;
    }

    public void ShowFBFriends()
    {
        List<iGUISmartPrefab_FriendsPanel.FriendDescription> requestedFriends = new List<iGUISmartPrefab_FriendsPanel.FriendDescription>();
        List<iGUISmartPrefab_FriendsPanel.FriendDescription> neighbours = new List<iGUISmartPrefab_FriendsPanel.FriendDescription>();

        // Existing friends go to neighbours, the second argument of SetPanelObjects below.
        neighbours.AddRange
        (
            Array.ConvertAll<UPFriend, iGUISmartPrefab_FriendsPanel.FriendDescription>(GameObjectGameSingleton<UserProfileManager>.GetInstance().GetProfile().Profile.Friends.Objects, delegate(UPFriend friend)
            {
                // A friend whose UserId equals the standard-friend constant gets an empty avatar
                // URL. Every other friend gets a Facebook avatar URL.
                return new iGUISmartPrefab_FriendsPanel.FriendDescription(
                                                                            !friend.UserId.Equals(CatalogManager.Shared.ConstantsManager.GetStringConstant("const.standard_friend")) ?
                                                                            Facebook.GetUserAvatarUrl(friend.FacebookID, _avatarWidth, _avatarHeight) : string.Empty,
                                                                            friend.UserId,
                                                                            friend.Name,
                                                                            friend.Attraction,
                                                                            friend.Level);

            })
        );

        // Pending requests go to requestedFriends, the first argument of SetPanelObjects.
        requestedFriends.AddRange
        (
            Array.ConvertAll<UPFriendRequest, iGUISmartPrefab_FriendsPanel.FriendDescription>(GameObjectGameSingleton<UserProfileManager>.GetInstance().GetProfile().Profile.FriendRequests.Objects, delegate(UPFriendRequest request)
            {
                // Pending requests use the short constructor with only the avatar and user id,
                // because no name, attraction or level is known for them.
                return new iGUISmartPrefab_FriendsPanel.FriendDescription(Facebook.GetUserAvatarUrl(request.FacebookID, _avatarWidth, _avatarHeight), request.UserId);

            })
        );

        m_guiDirector.SetPanelObjects(requestedFriends.ToArray(), neighbours.ToArray());
    }
    public void AddNewNeighbours()
    {
        // Can send requests
        if (GameObjectGameSingleton<UserSessionManager>.GetInstance().IsUserAGuest())
        {
            // Guests only see the Facebook-required alert, and no request is sent.
            m_guiDirector.ShowNotFBAlert();
        }
        else
        {
            // The throbber shown here is hidden in each of the three RequestNewFriends callbacks:
            // success, cancel and error.
            m_guiDirector.ShowThrobber();

            //concat facebookIds from friends and requested neighbours
            List<string> fbUserIDs = new List<string>();
            //get fb ids from fb neighbours
            fbUserIDs.AddRange
            (
                Array.ConvertAll<UPFriend, string>(GameObjectGameSingleton<UserProfileManager>.GetInstance().GetProfile().Profile.Friends.Objects.ToArray(), friend => friend.FacebookID)
            );

            //get fb ids from requested neighbours
            fbUserIDs.AddRange
            (
                Array.ConvertAll<UPFriendRequest, string>(GameObjectGameSingleton<UserProfileManager>.GetInstance().GetProfile().Profile.FriendRequests.Objects.ToArray(), friend => friend.FacebookID)
            );

            //remove standard CORE ID
            fbUserIDs.Remove(CatalogManager.Shared.ConstantsManager.GetStringConstant("const.standard_friend"));
            // The Remove call above drops only the first id equal to the standard-friend constant,
            // and does nothing if that id is absent.
            RequestHelper.RequestNewFriends
            (
                fbUserIDs.ToArray(),
                delegate(string requestId, string[] recipientIDs)
                {
                    LOG.Debug("RequestNewFriends success: " + requestId);
                    // Recipients from the request dialog are stored and shown before the throbber
                    // is hidden.
                    AddRequestedFriends(requestId, recipientIDs);
                    m_guiDirector.HideThrobber();
                },
                delegate()
                {
                    // nothing to do with cancelled request
                    LOG.Debug("RequestNewFriends cancelled");
                    m_guiDirector.HideThrobber();
                },
                delegate(string error)
                {
                    LOG.Error("RequestNewFriends failed: " + error);
                    m_guiDirector.HideThrobber();
                    // Only the error path shows a message; a cancel just hides the throbber.
                    m_guiDirector.m_messagesGUI.ShowFriendInvitingFailed();
                }
            );
        }
    }

    private void PendingFriendClicked(string userId)
    {
        LOG.Debug("PendingFriendClicked: " + userId);
        // The request is looked up by the user id that came with the panel click, and its
        // FacebookID is used for the avatar.
        var request = GameObjectGameSingleton<UserProfileManager>.GetInstance().Friends.Profile.FriendRequests.GetObjectByIdentifier(userId);

        m_guiDirector.ShowRepeatFriendRequest(Facebook.GetUserAvatarUrl(request.FacebookID, _avatarWidth, _avatarHeight),
            delegate(iGUI.IDialog screen)
            {
                LOG.Debug("ShowRepeatFriendRequest accepted: " + userId);
                m_guiDirector.HideRepeatFriendRequest(screen);

                // Accepting posts a new request event to the same user id. Both success and
                // failure are only logged, and the panel is not changed.
                UPFriendRequestEvent requestEvent = GameObjectGameSingleton<UserProfileManager>.GetInstance().Friends.CreateFriendRequestEvent();
                GameObjectGameSingleton<ServerEventsManager>.GetInstance().PostCustomEvent(userId, requestEvent,
                delegate()
                {
                    LOG.Debug("Post Repeated Friend Request has successed: " + userId);
                },
                 delegate(ServerAPIManager.ErrorCode error)
                 {
                     LOG.Error("Post Repeated Friend Request has failed: " + error + "/" + userId);
                 }
                );
            },
            delegate(iGUI.IDialog screen)
            {
                LOG.Debug("ShowRepeatFriendRequest declined: " + userId);
                // Declining just closes the popup, and no server call is made.
                m_guiDirector.HideRepeatFriendRequest(screen);
            }
        );
    }

    public bool IsFriendRequestsAvailable()
    {
        return FriendsManager.SharedInstance.IsFriendRequestsAvailable();
    }

    public bool IsFriendResponseAvailable()
    {
        return FriendsManager.SharedInstance.IsFriendResponseAvailable();
    }

    public void ShowFriendRequestDialog()
    {
        // The fetched event is dereferenced without a null check, so a request event must be
        // available when this runs.
        UPFriendRequestEvent friendRequest = FriendsManager.SharedInstance.FetchFriendRequestEvent();
        LOG.Debug("ShowFriendRequestDialog: " + friendRequest);

        m_guiDirector.ShowFriendRequest(friendRequest.UserName, Facebook.GetUserAvatarUrl(friendRequest.FacebookID, _avatarWidth, _avatarHeight),
            delegate(iGUI.IDialog screen)
            {
                // The popup stays open under the throbber until AcceptFriendRequest calls back.
                // Then the new neighbour is added and both the throbber and the popup are hidden.
                m_guiDirector.ShowThrobber();

                FriendsManager.SharedInstance.AcceptFriendRequest(friendRequest, delegate(UPFriend friend)
                {
                    LOG.Debug("Friend request accepted: " + friend);
                    m_guiDirector.AddNeighbour(new iGUISmartPrefab_FriendsPanel.FriendDescription(Facebook.GetUserAvatarUrl(friend.FacebookID, _avatarWidth, _avatarHeight),
                                                                                                 friend.UserId,
                                                                                                 friend.Name,
                                                                                                 friend.Attraction,
                                                                                                 friend.Level));
                    m_guiDirector.HideThrobber();
                    m_guiDirector.HideFriendRequest(screen);
                });
            },
            delegate(iGUI.IDialog screen)
            {
                LOG.Debug("Friend request declined: " + friendRequest.UserID + "/" + friendRequest.UserName);
                // Declining shows no throbber, and the popup closes as soon as
                // DeclineFriendRequest returns.
                FriendsManager.SharedInstance.DeclineFriendRequest(friendRequest);

                m_guiDirector.HideFriendRequest(screen);
            }
        );
    }

    public void ShowFriendResponseDialog()
    {
        UPFriendResponseEvent friendResponse = FriendsManager.SharedInstance.FetchFriendResponseEvent();
        LOG.Debug("ShowFriendResponseDialog: " + friendResponse);

        // The director wires this one callback to both the dismiss action and the button, so
        // either one processes the response.
        m_guiDirector.ShowFriendResponse(friendResponse.UserName, Facebook.GetUserAvatarUrl(friendResponse.FacebookID, _avatarWidth, _avatarHeight), friendResponse.Accepted,
            delegate(iGUI.IDialog screen)
            {
                m_guiDirector.ShowThrobber();

                FriendsManager.SharedInstance.ProcessFriendResponse(friendResponse, delegate(UPFriend friend)
                {
                    // The assert expects a friend exactly when the response was accepted.
                    IxleNor.Debug.Assert(friendResponse.Accepted == (friend != null), "ProcessFriendResponse return unexpected friend");
                    if (friendResponse.Accepted && friend != null)
                    {
                        m_guiDirector.MakeRequestedFriendAsNeighbour(new iGUISmartPrefab_FriendsPanel.FriendDescription(
                                                                        Facebook.GetUserAvatarUrl(friend.FacebookID, _avatarWidth, _avatarHeight),
                                                                        friend.UserId, friend.Name, friend.Attraction, friend.Level));
                    }
                    else
                    {
                        // Any other outcome removes the requested entry by user id. This includes
                        // an accepted response that returned no friend.
                        m_guiDirector.RemoveRequestedFriend(friendResponse.UserID);
                    }
                    // HideFriendRequest closes this response popup; the director's
                    // HideFriendResponse performs the same steps.
                    m_guiDirector.HideFriendRequest(screen);
                    m_guiDirector.HideThrobber();
                });
            }
        );
    }


    /// <summary>
    /// Posts one request event per recipient; the first success stores the whole recipient list,
    /// and later ones add nothing, since stored requests are skipped.
    /// </summary>
    private void AddRequestedFriends(string requestId, string[] fbUserIDs)
    {
        LOG.Debug("AddRequestedFriends: " + fbUserIDs.Length);
        foreach (string fbUserId in fbUserIDs)
        {
            // The server user id is the prefix constant followed by the Facebook id.
            string userID = CatalogManager.Shared.ConstantsManager.GetStringConstant("const.fb_prefix") + fbUserId;
            LOG.Debug("Adding requested friend: " + userID);

            // A separate request event is created for each recipient.
            UPFriendRequestEvent requestEvent = GameObjectGameSingleton<UserProfileManager>.GetInstance().Friends.CreateFriendRequestEvent();
            GameObjectGameSingleton<ServerEventsManager>.GetInstance().PostCustomEvent(userID, requestEvent, delegate()
            {
                // Runs on every successful post; only requests not stored yet are returned, so the
                // panel gets each recipient once.
                UPFriendRequest[] requests = GameObjectGameSingleton<UserProfileManager>.GetInstance().Friends.PutNewRequestedNeighbours(requestId, fbUserIDs);
                iGUISmartPrefab_FriendsPanel.FriendDescription[] requestedFriends = Array.ConvertAll<UPFriendRequest, iGUISmartPrefab_FriendsPanel.FriendDescription>(requests, delegate(UPFriendRequest request)
                {
                    return new iGUISmartPrefab_FriendsPanel.FriendDescription(Facebook.GetUserAvatarUrl(request.FacebookID, _avatarWidth, _avatarHeight), request.UserId);
                });

                m_guiDirector.AddRequestedFriends(requestedFriends);

            }, delegate(ServerAPIManager.ErrorCode error)
            {
                LOG.Error("Post Friend Request has failed: " + error + "/" + userID);
                // The failure message is shown once for each failed post, so several failures show
                // it several times.
                m_guiDirector.m_messagesGUI.ShowFriendInvitingFailed();
            });
        }
    }
}
