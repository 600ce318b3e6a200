/*
 * Shows a non-cached dialog as a popup by handing it to the display's ShowPopup. Unlike
 * WindowController, it offers no constructor that takes a prefab type name.
 */
namespace ZennoNix
{
    public class PopupController<T> : NonCachedDialogController<T> where T : SmartObjectBase, iGUI.IDismissableDialog
    {
        #region Construction
        public PopupController(iGUI.IDialogDisplay dialogDisplay)
                : base(dialogDisplay)
        {
        }
        #endregion

        #region Protected methods
        protected override void ShowDialogInDialogDisplay()
        {
            if (m_dialogDisplay != null)
            {
                m_dialogDisplay.ShowPopup(m_dialog);
            }  
        }
        #endregion
    }
}
