namespace iGUI
{
    /// <summary>
    /// An element that fits its size to its contents.
    /// </summary>
    public interface IAutoSizeable
    {
        void AutoSize();
    }
}
