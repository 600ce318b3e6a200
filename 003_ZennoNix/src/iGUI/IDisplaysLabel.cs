namespace iGUI
{
    /// <summary>
    /// A smart object that shows a text.
    /// </summary>
    public interface IDisplaysLabel
    {
        void SetLabel(string text);
    }
}
