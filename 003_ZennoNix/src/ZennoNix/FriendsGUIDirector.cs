/*
 * Wraps the friends panel prefab, the dialog display and the message container behind one set of
 * calls used by the friend logic. Clicks on the panel's add-friend and pending-friend controls are
 * raised again as this class's own events. Each Show popup method builds a new FriendPopup prefab
 * in the display's container, attaches the given callbacks and shows it. Each callback receives
 * the dialog, which the caller passes back to the matching Hide method to close it.
 */
using System;
using iGUI;

namespace ZennoNix
{
    public class FriendsGUIDirector
    {
        private iGUI.IDialogDisplay m_dialogDisplay;
        private iGUI.SmartPrefab<iGUISmartPrefab_FriendsPanel> m_friendsPanel;
        /// <summary>
        /// Not checked in the constructor, but ShowNotFBAlert and the throbber methods dereference
        /// it, and the friend logic calls it directly.
        /// </summary>
        public ZennoNix.Common.MessagesGUIContainer m_messagesGUI;

        public FriendsGUIDirector(
            iGUI.IDialogDisplay dialogDisplay,
            iGUI.SmartPrefab<iGUISmartPrefab_FriendsPanel> friendsPanel,
            ZennoNix.Common.MessagesGUIContainer messagesGUI)
        {
            IxleNor.Debug.Assert(dialogDisplay != null);
            IxleNor.Debug.Assert(friendsPanel != null);

            m_dialogDisplay = dialogDisplay;
            m_friendsPanel = friendsPanel;
            m_messagesGUI = messagesGUI;

            // The panel events are subscribed once here and never removed by this class.
            m_friendsPanel.Script.AddFriendClicked += OnAddFriendClicked;
            m_friendsPanel.Script.PendingFriendClicked += OnPendingFriendClicked;
        }
        public event Action<string> PendingFriendClicked;
        public event Action AddFriendClicked;

        public void AddNeighbour(iGUISmartPrefab_FriendsPanel.FriendDescription neighbour)
        {
            // The panel only accepts arrays, so the single neighbour is wrapped in an array of
            // one.
            m_friendsPanel.Script.AddNeighbours(new iGUISmartPrefab_FriendsPanel.FriendDescription[] { neighbour });
        }

        public void AddRequestedFriends(iGUISmartPrefab_FriendsPanel.FriendDescription[] friends)
        {
            m_friendsPanel.Script.AddRequestedFriends(friends);
        }

        public void RemoveRequestedFriend(string friendId)
        {
            m_friendsPanel.Script.RemoveRequestedFriend(friendId);
        }

        public void MakeRequestedFriendAsNeighbour(iGUISmartPrefab_FriendsPanel.FriendDescription neighbour)
        {
            m_friendsPanel.Script.MakeRequestedFriendAsNeighbour(neighbour);
        }

        public void SetPanelObjects(iGUISmartPrefab_FriendsPanel.FriendDescription[] friends, iGUISmartPrefab_FriendsPanel.FriendDescription[] neighbours)
        {
            m_friendsPanel.Script.SetObjects(friends, neighbours);
        }

        public int GetPanelSlotsCount()
        {
            return m_friendsPanel.Script.SlotsCount;
        }


        private void OnAddFriendClicked()
        {
            // Raising the event only when there is a subscriber avoids a NullReferenceException on
            // an event with no handlers.
            if (AddFriendClicked != null)
            {
                AddFriendClicked();
            }
        }

        private void OnPendingFriendClicked(string userId)
        {
            if (PendingFriendClicked != null)
            {
                PendingFriendClicked(userId);
            }
        }

        public void ShowFriendRequest(string name, string avatarUrl, Action<iGUI.IDialog> accptedCallback, Action<iGUI.IDialog> dismissedCallback)
        {
            // Each call creates a new popup; nothing here reuses popups or limits how many are
            // open.
            iGUI.SmartPrefab<iGUISmartPrefab_FriendPopup> screen = iGUI.SmartPrefab<iGUISmartPrefab_FriendPopup>.Create(m_dialogDisplay.GetContainerToDisplay());
            screen.Script.SetTitle(Localization.Translate("IDS_FRIEND_REQUEST_SCREEN_TITLE"));
            // The player's name is the format argument of the translated description.
            screen.Script.SetDescription(string.Format(Localization.Translate("IDS_FRIEND_REQUEST_SCREEN_DESCRIPTION"), name));
            screen.Script.SetIcon(avatarUrl);
            screen.Script.SetButtonLable(Localization.Translate("IDS_ACCEPT"));
            screen.Script.Dismissed += dismissedCallback;
            // The popup does not close itself here; the callbacks must pass the dialog to
            // HideFriendRequest.
            screen.Script.ButtonClicked += accptedCallback;

            m_dialogDisplay.ShowPopup(screen.Script);
        }

        public void HideFriendRequest(iGUI.IDialog screen)
        {
            IxleNor.Debug.Assert(screen != null);

            m_dialogDisplay.HideDialog(screen);
            // The dialog is hidden first, then its root element is detached. Setting the parameter
            // to null leaves the caller's reference unchanged.
            screen.GetRootElement().RemoveFromParent();
            screen = null;
        }

        public void ShowFriendResponse(string name, string avatarUrl, bool accepted, Action<iGUI.IDialog> dismissedCallback)
        {
            iGUI.SmartPrefab<iGUISmartPrefab_FriendPopup> screen = iGUI.SmartPrefab<iGUISmartPrefab_FriendPopup>.Create(m_dialogDisplay.GetContainerToDisplay());
            screen.Script.SetTitle(Localization.Translate("IDS_FRIEND_RESPONSE_SCREEN_TITLE"));
            screen.Script.SetDescription(string.Format(accepted ? Localization.Translate("IDS_FRIEND_POSITIVE_RESPONSE_SCREEN_DESCRIPTION") : Localization.Translate("IDS_FRIEND_NEGATIVE_RESPONSE_SCREEN_DESCRIPTION"), name));
            screen.Script.SetIcon(avatarUrl);
            screen.Script.Dismissed += dismissedCallback;
            // The same callback handles both dismiss and the button, and no button label is set,
            // so the prefab's own label stays.
            screen.Script.ButtonClicked += dismissedCallback;

            m_dialogDisplay.ShowPopup(screen.Script);
        }

        public void HideFriendResponse(iGUI.IDialog screen)
        {
            IxleNor.Debug.Assert(screen != null);

            m_dialogDisplay.HideDialog(screen);
            screen.GetRootElement().RemoveFromParent();
            screen = null;
        }

        public void ShowRepeatFriendRequest(string avatarUrl, Action<iGUI.IDialog> repeatCallback, Action<iGUI.IDialog> dismissedCallback)
        {
            iGUI.SmartPrefab<iGUISmartPrefab_FriendPopup> screen = iGUI.SmartPrefab<iGUISmartPrefab_FriendPopup>.Create(m_dialogDisplay.GetContainerToDisplay());
            screen.Script.SetTitle(Localization.Translate("IDS_FRIEND_REPEAT_REQUEST_SCREEN_TITLE"));
            // This description is used as is, without formatting, unlike the other two popups.
            screen.Script.SetDescription(Localization.Translate("IDS_FRIEND_REPEAT_REQUEST_SCREEN_DESCRIPTION"));
            screen.Script.SetIcon(avatarUrl);
            screen.Script.SetButtonLable(Localization.Translate("IDS_FRIEND_REPEAT_BUTTON"));
            screen.Script.Dismissed += dismissedCallback;
            screen.Script.ButtonClicked += repeatCallback;

            m_dialogDisplay.ShowPopup(screen.Script);
        }

        public void HideRepeatFriendRequest(iGUI.IDialog screen)
        {
            IxleNor.Debug.Assert(screen != null);

            m_dialogDisplay.HideDialog(screen);
            screen.GetRootElement().RemoveFromParent();
            screen = null;
        }

        public void ShowNotFBAlert()
        {
            m_messagesGUI.ShowFacebookRequiredDialog();
        }

        public void ShowThrobber()
        {
            m_messagesGUI.ShowThrobber();
        }

        public void HideThrobber()
        {
            m_messagesGUI.HideThrobber();
        }
    }
}
