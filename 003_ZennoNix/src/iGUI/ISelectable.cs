namespace iGUI
{
    /// <summary>
    /// A smart object that is selected or not, such as a tab.
    /// </summary>
    public interface ISelectable
    {
        bool Selected { get; set; }

        event SmartObjectEventHandler SelectedChanged;
    }
}
