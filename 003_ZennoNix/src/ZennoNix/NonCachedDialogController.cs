/*
 * Dialog lifecycle in which the dialog exists only while shown: show builds it with CreateDialog
 * and enables its root element, hide destroys it and clears the reference, and destroy just hides.
 */
namespace ZennoNix
{
    public abstract class NonCachedDialogController<T> : BaseDialogController<T> where T : SmartObjectBase, iGUI.IDismissableDialog
    {
        #region Construction
        public NonCachedDialogController(iGUI.IDialogDisplay dialogDisplay)
                : base(dialogDisplay)
        {
        }

        public NonCachedDialogController(iGUI.IDialogDisplay dialogDisplay, string nameOfTypeToLoadPrefab)
                : base(dialogDisplay, nameOfTypeToLoadPrefab)
        {
        }
        #endregion

        #region IController implementation
        /// <summary>
        /// Nothing is prepared up front, because construction is deferred to ShowInternal.
        /// </summary>
        protected override void CreateInternal()
        {
        }

        protected override void DestroyInternal()
        {
            HideInternal();
        }

        protected override void ShowInternal()
        {
            // Repeated shows reuse the existing dialog instead of building another.
            if (m_dialog == null)
            {
                m_dialog = CreateDialog();
                m_dialog.GetRootElement().setEnabled(true); 
            }
        }

        protected override void HideInternal()
        {
            if (m_dialog != null)
            {
                DestroyDialog();
                // Cleared so that the next show builds a fresh dialog.
                m_dialog = null;
            }
        }
        #endregion
    }
}
