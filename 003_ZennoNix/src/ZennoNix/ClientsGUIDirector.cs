/*
 * Passes client-panel updates (count, new client with its click callback, serving, progress)
 * straight to the panel's script, and shows a reward popup when a client is served. The popup
 * controller is built once in the constructor and reused on every show. The popup's two handlers
 * each unsubscribe both handlers before calling the caller's callback, so one show triggers the
 * callback once.
 */
using System;
using iGUI;
using ZennoNix.Catalog;
using IxleNor;

namespace ZennoNix
{
    public class ClientsGUIDirector
    {       
        private IDialogDisplay                              m_dialogDisplay;
        private SmartPrefab<iGUISmartPrefab_ClientsPanel>   m_clientsPanel;

        /// <summary>
        /// Stays null until Init runs from the constructor.
        /// </summary>
        private CachedWindowController<iGUISmartPrefab_QuestCompletePopup> prizeScreen = null;

        public ClientsGUIDirector(IDialogDisplay dialogDisplay, SmartPrefab<iGUISmartPrefab_ClientsPanel> clientsPanel)
        {
            Debug.Assert(dialogDisplay != null);
            Debug.Assert(clientsPanel != null);

            m_dialogDisplay = dialogDisplay;
            m_clientsPanel = clientsPanel;

            Init();
        }

        void Init()
        {
            prizeScreen = new CachedWindowController<iGUISmartPrefab_QuestCompletePopup>(m_dialogDisplay);
        }

        public void SetClientsCount(int count)
        {
            m_clientsPanel.Script.SetClientsCount(count);
        }

        public void SetNewClient(ClientType clientType, Action<ClientType, object> clickCallback)
        {
            m_clientsPanel.Script.SetNewClient(clientType, clickCallback);
        }

        public void ServeClient(object clientObject)
        {
            m_clientsPanel.Script.ServeClient(clientObject);
        }

        /// <summary>
        /// Rounds down to the nearest quarter, so 60 gives PR_50, 99 gives PR_75, and only 100 or
        /// more gives PR_100. If the assert does not stop the call, anything above 100 still maps
        /// to PR_100 and a negative value to PR_0.
        /// </summary>
        public void SetClientProgress(int percent)
        {
            Debug.Assert(percent >= 0 && percent <= 100);
            if (percent >= 100)
            {
                m_clientsPanel.Script.SetClientProgress(iGUISmartPrefab_ClientObject.ClientProgressValues.PR_100);
            }
            else if (percent >= 75)
            {
                m_clientsPanel.Script.SetClientProgress(iGUISmartPrefab_ClientObject.ClientProgressValues.PR_75);
            }
            else if (percent >= 50)
            {
                m_clientsPanel.Script.SetClientProgress(iGUISmartPrefab_ClientObject.ClientProgressValues.PR_50);
            }
            else if (percent >= 25)
            {
                m_clientsPanel.Script.SetClientProgress(iGUISmartPrefab_ClientObject.ClientProgressValues.PR_25);
            }
            else
            {
                m_clientsPanel.Script.SetClientProgress(iGUISmartPrefab_ClientObject.ClientProgressValues.PR_0);
            }
        }          
  
        public void ShowServedClientScreen(string clientTitle, Reward reward, Action dismissedCallback)
        {
            prizeScreen.Show();
            prizeScreen.Dialog.SetStyle(Localization.Translate("IDS_SERVER_CLIENT_SCREEN_TITLE"), Localization.Translate("IDS_CONTINUE"), false);
            prizeScreen.Dialog.SetQuestInfo(String.Format(Localization.Translate("IDS_SERVER_CLIENT_SCREEN_DESCRIPTION"), clientTitle), reward);
                        
            // Both handlers are declared as null first so that clearCallbacks, built before they
            // are assigned, captures the variables and removes the same delegate instances that
            // are subscribed below.
            Action<IDismissableDialog> dismissed = null;
            Action<IDismissableDialog> shareButtonClicked = null;

            Action clearCallbacks = delegate()
            {
                prizeScreen.Dialog.Dismissed -= dismissed;
                prizeScreen.Dialog.ShareButtonClicked -= shareButtonClicked;

            };
            dismissed = delegate(IDismissableDialog obj)
            {
                clearCallbacks();
                dismissedCallback();
            };
            // Unlike the dismissed path, the share path hides the popup itself before calling the
            // callback.
            shareButtonClicked = delegate(IDismissableDialog obj)
            {
                clearCallbacks();
                prizeScreen.Hide();
                dismissedCallback();
            };

            prizeScreen.Dialog.Dismissed += dismissed;
            prizeScreen.Dialog.ShareButtonClicked += shareButtonClicked;
        }
    }
}
