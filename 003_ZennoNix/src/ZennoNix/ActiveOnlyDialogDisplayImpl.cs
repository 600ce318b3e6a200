/*
 * Presents dialogs in a container placed beside the main screen and keeps only the dialog
 * manager's active dialog interactive. The Show methods disable a dialog's root element and hand
 * it to a DialogManager tagged as window, popup or alert. Each VisibilityChanged event from the
 * manager reruns UpdateDialogVisibility. That method makes the active dialog enabled and
 * interactive on the top layer, keeps disabled dialogs enabled but passive on a lower layer, and
 * disables hidden ones. While any dialog is active, the main screen is made passive.
 */
using UnityEngine;
using iGUI;

using log4net;

namespace ZennoNix
{
    // Displays only ONE child dialog - others are kept as resident or hidden
    public class ActiveOnlyDialogDisplayImpl : IDialogDisplay
    {
        private DialogManager m_dialogManager;
        private iGUIContainer m_mainScreen;
        private iGUIElementEnabler m_mainScreenEnabler;
        private iGUIContainer m_dialogsContainer;

        private static ILog LOG = LogManager.GetLogger(typeof(ActiveOnlyDialogDisplayImpl));

        public ActiveOnlyDialogDisplayImpl(iGUIContainer mainScreen)
        {
            m_mainScreen = mainScreen;
            // Reuses an enabler already on the main screen, or adds one so screen interactions can
            // always be toggled.
            m_mainScreenEnabler = m_mainScreen.GetComponent<iGUIElementEnabler>();
            if (m_mainScreenEnabler == null)
            {
                m_mainScreenEnabler = m_mainScreen.gameObject.AddComponent<iGUIElementEnabler>();
            }

            // The dialogs container is created as a sibling of the main screen, so the main screen
            // must have a parent container.
            iGUIContainer parentContainer = ((iGUIElement) m_mainScreen).GetParentContainer();
            IxleNor.Debug.Assert(parentContainer != null, "MainScreen should not be root container, it should have parent");

            m_dialogsContainer = parentContainer.addElement<iGUIContainer>(new Rect(0, 0, 1, 1));
            m_dialogsContainer.ignoreMouseOver = true;
            m_dialogsContainer.name = "DialogsContainer";
            m_dialogsContainer.setOrder(1);

            m_dialogManager = new DialogManager();
            // Subscribing here, before any dialog is shown, means every change the manager reports
            // triggers a full visibility pass.
            m_dialogManager.VisibilityChanged += HandleDialogManagerVisibilityChanged;
        }

        // Dialog display interface implementation
        public void ShowWindow(IDialog windowToShow)
        {
            // The root is disabled before handing it over so that UpdateDialogVisibility sees it
            // as not enabled when it becomes active, enables it and calls OnShow.
            windowToShow.GetRootElement().enabled = false;
            m_dialogManager.ShowDialog(windowToShow, DialogManager.DialogType.Window);
        }

        public void ShowPopup(IDialog dialogToShow)
        {
            dialogToShow.GetRootElement().enabled = false;
            m_dialogManager.ShowDialog(dialogToShow, DialogManager.DialogType.Popup);
        }

        public void ShowAlert(IDialog dialogToShow)
        {
            dialogToShow.GetRootElement().enabled = false;
            m_dialogManager.ShowDialog(dialogToShow, DialogManager.DialogType.Alert);
        }

        public void HideDialog(IDialog dialogToHide)
        {
            LOG.Debug(string.Format("About to hide dialog due to closing {0}", dialogToHide.GetType()));
            // OnHide runs before the manager is told, while the dialog is still registered there.
            dialogToHide.OnHide();
            m_dialogManager.HideDialog(dialogToHide);
        }

        // Methods specific to this implementation. Not exposed to the interface as they make no sense in other contexts
        public iGUIContainer GetContainerToDisplay()
        {
            return m_dialogsContainer;
        }

        public IDialog GetActiveDialog()
        {
            return m_dialogManager.ActiveDialog;
        }

        private void HandleDialogManagerVisibilityChanged()
        {
            UpdateDialogVisibility();
        }

        private void UpdateDialogVisibility()
        {
            // Block Game Screen Interactions if a dialog is activated
            if (m_dialogManager.ActiveDialog != null)
            {
                DisableScreenInteractions();
            }
            else
            {
                EnableScreenInteractions();
            }

            // Show active
            if (m_dialogManager.ActiveDialog != null)
            {
                iGUIElement e = m_dialogManager.ActiveDialog.GetRootElement();
                // OnShow is called only on the transition from disabled to enabled, so repeated
                // visibility passes do not notify the active dialog again.
                if (!e.enabled)
                {
                    e.setEnabled(true);
                    LOG.Debug(string.Format("About to show dialog {0}", m_dialogManager.ActiveDialog.GetType()));
                    m_dialogManager.ActiveDialog.OnShow();
                }
                e.passive = false;
                // Layer 10 keeps the active dialog above the passive disabled dialogs, which are
                // put on layer 5.
                e.setLayer(10);
            }

            // Keep disabled ones visible but passive
            if (m_dialogManager.DisabledDialogs != null)
            {
                foreach (IDialog disabledDialog in m_dialogManager.DisabledDialogs)
                {
                    iGUIElement e = disabledDialog.GetRootElement();
                    e.setEnabled(true);
                    e.passive = true;
                    e.setLayer(5);
                }
            }

            // Hide others
            foreach (IDialog hiddenDialog in m_dialogManager.HiddenDialogs)
            {
                iGUIElement e = hiddenDialog.GetRootElement();
                // Only dialogs that are still enabled are disabled and get OnHide, so already
                // hidden ones are not notified twice by later passes.
                if (e.enabled)
                {
                    e.setEnabled(false);
                    LOG.Debug(string.Format("About to hide dialog due to another window {0}", hiddenDialog.GetType()));
                    hiddenDialog.OnHide();
                }
            }
        }

        private void DisableScreenInteractions()
        {
            // Blocking passes 0f to SetPassive, while releasing in EnableScreenInteractions passes
            // 0.05f.
            m_mainScreenEnabler.SetPassive(true, 0f);
        }

        private void EnableScreenInteractions()
        {
            m_mainScreenEnabler.SetPassive(false, 0.05f);
        }
    }
}
