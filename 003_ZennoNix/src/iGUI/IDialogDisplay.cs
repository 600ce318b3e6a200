namespace iGUI
{
    /// <summary>
    /// Shows dialogs as windows, popups or alerts, and gives the container they are made in.
    /// </summary>
    public interface IDialogDisplay
    {
        void ShowWindow(IDialog windowToShow);

        void ShowPopup(IDialog dialogToShow);

        void ShowAlert(IDialog dialogToShow);

        void HideDialog(IDialog dialogToHide);

        iGUIContainer GetContainerToDisplay();
    }
}
