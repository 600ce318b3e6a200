namespace iGUI
{
    /// <summary>
    /// The size of a currency icon (see CurrencyIconResourceLoader).
    /// </summary>
    public enum CurrencyResourceSize
    {
        Small,
        Medium,
        Big
    }
}
