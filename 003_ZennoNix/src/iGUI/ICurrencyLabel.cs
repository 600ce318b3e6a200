namespace iGUI
{
    /// <summary>
    /// A smart object that shows an amount with its currency icon.
    /// </summary>
    public interface ICurrencyLabel
    {
        void SetValue(string amount, Currency currency);
    }
}
