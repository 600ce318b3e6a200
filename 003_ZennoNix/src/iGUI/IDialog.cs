namespace iGUI
{
    /// <summary>
    /// A dialog a dialog display can show and hide: its root element, and what it does on being
    /// shown and hidden.
    /// </summary>
    public interface IDialog
    {
        iGUIElement GetRootElement();

        void OnShow();

        void OnHide();
    }
}
