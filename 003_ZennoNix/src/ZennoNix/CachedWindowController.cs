/*
 * Specializes CachedDialogController so that its display step hands m_dialog to the dialog
 * display's ShowWindow. Both constructors forward to the base, and one of them also takes a prefab
 * type name.
 */
using iGUI;
using UnityEngine;

namespace ZennoNix
{
    public class CachedWindowController<T> : CachedDialogController<T> where T : SmartObjectBase, iGUI.IDismissableDialog
    {
        #region Construction
        public CachedWindowController(iGUI.IDialogDisplay dialogDisplay)
                : base(dialogDisplay)
        {
        }

        public CachedWindowController(iGUI.IDialogDisplay dialogDisplay, string nameOfTypeToLoadPrefab)
                : base(dialogDisplay, nameOfTypeToLoadPrefab)
        {
        }
        #endregion
        
        #region Protected methods
        protected override void ShowDialogInDialogDisplay()
        {
            // With no display assigned, the show step does nothing.
            if (m_dialogDisplay != null)
            {
                m_dialogDisplay.ShowWindow(m_dialog);
            }  
        }
        #endregion
    }
}
