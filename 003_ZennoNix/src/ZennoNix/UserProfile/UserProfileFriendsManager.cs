/*
 * Adds friends and pending friend requests to the profile, removes requests once answered, and
 * builds friend request and response events. Each change runs between BeginUpdate and EndUpdate on
 * the shared UserProfileManager, with UpdateProfile just before EndUpdate. New-friend
 * notifications are raised only after EndUpdate. Request identifiers are the "const.fb_prefix"
 * constant followed by a Facebook id, so adding and removing requests build the same key.
 */
using System.Collections.Generic;
using log4net;
using ZennoNix.Catalog;
using IxleNor;

namespace ZennoNix.UserProfile
{
    public class UserProfileFriendsManager
    {
        private static readonly ILog LOG = LogManager.GetLogger(typeof(UserProfileFriendsManager));

        public UPProfile Profile { get; set; }

        public UserProfileFriendsManager(UserProfileManager manager)
        {
        }

        public UPFriend PutNewNeighbour(UPUser neighbour)
        {
            LOG.Debug("UserProfileFriendsManager:PutNewNeighbour: " + neighbour.UserId);
            GameObjectGameSingleton<UserProfileManager>.GetInstance().BeginUpdate();
            UPFriend friend = new UPFriend(neighbour);
            Profile.Friends.AddObject(friend);
            GameObjectGameSingleton<UserProfileManager>.GetInstance().UpdateProfile();
            GameObjectGameSingleton<UserProfileManager>.GetInstance().EndUpdate();
            // Raised after EndUpdate, so listeners see the finished update.
            GameEventsManager.SharedInstance.OnHaveNewFriend();
            return friend;
        }

        public UPFriendRequest[] PutNewRequestedNeighbours(string requestId, string[] fbUserIDs)
        {
            LOG.Debug("UserProfileFriendsManager:PutNewRequestedNeighbour: " + requestId + "/" + fbUserIDs.Length);
            GameObjectGameSingleton<UserProfileManager>.GetInstance().BeginUpdate();

            List<UPFriendRequest> neighbours = new List<UPFriendRequest>();
            foreach (string fbUserID in fbUserIDs)
            {
                string userId = CatalogManager.Shared.ConstantsManager.GetStringConstant("const.fb_prefix") + fbUserID;
                // Ids that already have a pending request are skipped, so the returned array holds
                // only newly created requests.
                if (!Profile.FriendRequests.IsObjectExists(userId))
                {
                    UPFriendRequest neighbour = new UPFriendRequest(userId, string.Empty, requestId, MainTimer.Now);
                    Profile.FriendRequests.AddObject(neighbour);
                    neighbours.Add(neighbour);
                }
            }
            GameObjectGameSingleton<UserProfileManager>.GetInstance().UpdateProfile();
            GameObjectGameSingleton<UserProfileManager>.GetInstance().EndUpdate();

            return neighbours.ToArray();
        }

        public UPFriend AddNewNeighbour(UPUser friendProfile, UPEvent friendEvent)
        {
            LOG.Debug("UserProfileFriendsManager:AddNewNeighbour: " + friendEvent);
            GameObjectGameSingleton<UserProfileManager>.GetInstance().BeginUpdate();
            UPFriend friend = new UPFriend(friendProfile);
            // The pending request for this user is dropped before the user becomes a friend, and
            // friendEvent is passed along to UpdateProfile.
            Profile.FriendRequests.RemoveObjectByIdentifier(friend.UserId);
            Profile.Friends.AddObject(friend);
            GameObjectGameSingleton<UserProfileManager>.GetInstance().UpdateProfile(friendEvent);
            GameObjectGameSingleton<UserProfileManager>.GetInstance().EndUpdate();
            GameEventsManager.SharedInstance.OnHaveNewFriend();
            return friend;
        }

        public void RemoveRequestedNeighbour(UPFriendResponseEvent friendEvent)
        {
            LOG.Debug("UserProfileFriendsManager:RemoveRequestedNeighbour: " + friendEvent);
            GameObjectGameSingleton<UserProfileManager>.GetInstance().BeginUpdate();
            // The key is rebuilt from the prefix and the response's FacebookID, the same form used
            // in PutNewRequestedNeighbours.
            Profile.FriendRequests.RemoveObjectByIdentifier(CatalogManager.Shared.ConstantsManager.GetStringConstant("const.fb_prefix") + friendEvent.FacebookID);
            GameObjectGameSingleton<UserProfileManager>.GetInstance().UpdateProfile(friendEvent);
            GameObjectGameSingleton<UserProfileManager>.GetInstance().EndUpdate();
        }

        public UPFriendRequestEvent CreateFriendRequestEvent()
        {
            // The user id comes from the manager's GetProfile(), and the display name from this
            // manager's Profile.
            return UPFriendRequestEvent.Create(GameObjectGameSingleton<UserProfileManager>.GetInstance().GetProfile().UserId, Profile.Name);
        }

        public UPFriendResponseEvent CreateFriendResponseEvent(bool accepted)
        {
            return UPFriendResponseEvent.Create(GameObjectGameSingleton<UserProfileManager>.GetInstance().GetProfile().UserId, Profile.Name, accepted);
        }
    }
}
