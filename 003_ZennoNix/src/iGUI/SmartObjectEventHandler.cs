namespace iGUI
{
    /// <summary>
    /// Raised by smart objects (Clicked, Dismissed, SelectedChanged, ...) with the smart object as
    /// the sender.
    /// </summary>
    public delegate void SmartObjectEventHandler(SmartObjectBase sender);
}
