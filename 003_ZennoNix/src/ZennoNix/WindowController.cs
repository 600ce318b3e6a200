/*
 * Shows a non-cached dialog as a window through the display's ShowWindow. It matches
 * CachedWindowController, but it sits on the create-on-show, destroy-on-hide base.
 */
namespace ZennoNix
{
    public class WindowController<T> : NonCachedDialogController<T> where T : SmartObjectBase, iGUI.IDismissableDialog
    {
        #region Construction
        public WindowController(iGUI.IDialogDisplay dialogDisplay)
                : base(dialogDisplay)
        {
        }

        public WindowController(iGUI.IDialogDisplay dialogDisplay, string nameOfTypeToLoadPrefab)
                : base(dialogDisplay, nameOfTypeToLoadPrefab)
        {
        }
        #endregion

        #region Protected methods
        protected override void ShowDialogInDialogDisplay()
        {
            // With no display assigned, nothing is shown.
            if (m_dialogDisplay != null)
            {
                m_dialogDisplay.ShowWindow(m_dialog);
            }  
        }
        #endregion
    }
}
