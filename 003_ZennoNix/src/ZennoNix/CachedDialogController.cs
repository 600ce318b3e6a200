/*
 * Creates the dialog once, then shows or hides it by enabling or disabling its root element
 * instead of rebuilding it. GetContainer looks among the descendants of the display container's
 * parent for a container named CachedDialogsContainer, adds one if none exists, and keeps the
 * result for later calls.
 */
using System.Linq;
using iGUI;

namespace ZennoNix
{
   public abstract class CachedDialogController<T> : BaseDialogController<T> where T : SmartObjectBase, IDismissableDialog
   {
      #region Fields

      private iGUIContainer m_container;

      #endregion

      #region Constructors

      public CachedDialogController(IDialogDisplay dialogDisplay) : base(dialogDisplay)
      {
      }

      public CachedDialogController(IDialogDisplay dialogDisplay, string nameOfTypeToLoadPrefab) : base(dialogDisplay, nameOfTypeToLoadPrefab)
      {
      }

      #endregion

      #region Private Methods

      protected override void CreateInternal()
      {
         if (m_dialog == null)
         {
            m_dialog = CreateDialog();
            // A new dialog starts hidden, and repeated calls reuse the existing one.
            HideInternal();
         }
      }

      protected override void DestroyInternal()
      {
         if (m_dialog != null)
         {
            DestroyDialog();
            // Clearing the reference lets a later CreateInternal build a fresh dialog.
            m_dialog = null;
         }
      }

      protected override void ShowInternal()
      {
         // CreateInternal must run first, since m_dialog is used here without a null check.
         m_dialog.GetRootElement().setEnabled(true);
      }

      protected override void HideInternal()
      {
         m_dialog.GetRootElement().setEnabled(false);
      }

      protected override iGUIContainer GetContainer()
      {
         if (m_container == null)
         {
            var parentContainer = m_dialogDisplay.GetContainerToDisplay().GetParentContainer();
            // Searching first lets several controllers share one container instead of each adding
            // its own.
            m_container = parentContainer.GetComponentsInChildren<iGUIContainer>().FirstOrDefault(x => x.name == "CachedDialogsContainer");
            if (m_container == null)
            {
               m_container = parentContainer.addElement<iGUIContainer>();
               m_container.name = "CachedDialogsContainer";
               m_container.ignoreMouseOver = true;
            }
         }

         return m_container;
      }

      #endregion
   }
}
