/*
 * Generic base for controllers that own one dialog of type T and show it through an
 * IDialogDisplay. The constructor calls the abstract CreateInternal, where a subclass typically
 * builds the dialog with CreateDialog. Show and Hide flip IsShown and call the subclass hooks and
 * the display in a fixed order. Dismissing the dialog routes back to Hide.
 */
using iGUI;

namespace ZennoNix
{
    public abstract class BaseDialogController<T> : IDialogController, IDialogController<T> where T : SmartObjectBase, IDismissableDialog
    {
        protected IDialogDisplay m_dialogDisplay;
        protected T m_dialog;
        // Optional type-name for loading prefab - use when dialog type name is different than the prefab name
        private string m_nameOfTypeToLoadPrefab;

        public BaseDialogController(IDialogDisplay dialogDisplay)
        {
            m_dialogDisplay = dialogDisplay;
            IsShown = false;
            // CreateInternal runs inside the base constructor, before the derived constructor
            // body, so fields the subclass sets in its own constructor are still unset there.
            CreateInternal();
        }

        public BaseDialogController(IDialogDisplay dialogDisplay, string nameOfTypeToLoadPrefab)
        {
            m_dialogDisplay = dialogDisplay;
            m_nameOfTypeToLoadPrefab = nameOfTypeToLoadPrefab;
            IsShown = false;
            CreateInternal();
        }

        object IDialogController.Dialog { get { return m_dialog; } }

        public bool IsShown { get; set; }
        public T Dialog { get { return m_dialog; } }
        public void Show()
        {
            // Setting IsShown first turns a second Show into a no-op.
            if (!IsShown)
            {
                IsShown = true;
                ShowInternal();
                ShowDialogInDialogDisplay();
            }
        }

        public void Hide()
        {
            if (IsShown)
            {
                IsShown = false;
                // Hiding runs in the reverse order of Show: the dialog leaves the display first,
                // then HideInternal runs.
                HideDialogInDialogDisplay();
                HideInternal();
            }
        }

        public void Destroy()
        {
            DestroyInternal();
        }

        protected abstract void CreateInternal();
        protected abstract void DestroyInternal();
        protected abstract void ShowInternal();
        protected abstract void HideInternal();
        protected abstract void ShowDialogInDialogDisplay();

        private void HideDialogInDialogDisplay()
        {
            // A null display is tolerated only when hiding. GetContainer dereferences it without a
            // check.
            if (m_dialogDisplay != null)
            {
                m_dialogDisplay.HideDialog(m_dialog);
            }
        }

        protected virtual iGUIContainer GetContainer()
        {
            return m_dialogDisplay.GetContainerToDisplay();
        }

        protected T CreateDialog()
        {
            SmartPrefab<T> smartPrefab = null;
            if (m_nameOfTypeToLoadPrefab == null)
            {
                smartPrefab = SmartPrefab<T>.Create(GetContainer());
            }
            else
            {
                smartPrefab = SmartPrefab<T>.Create(GetContainer(), m_nameOfTypeToLoadPrefab);
            }

            // Dismissal calls Hide, so a dialog that closes itself also updates IsShown and the
            // display.
            smartPrefab.Script.Dismissed += (IDismissableDialog) => Hide();
            return smartPrefab.Script;
        }

        protected void DestroyDialog()
        {
            // Uses m_dialog, so the subclass must have assigned it from CreateDialog before
            // DestroyDialog is called.
            GetContainer().removeElement(m_dialog.GetRootElement());
        }
    }
}
