namespace iGUI
{
    /// <summary>
    /// A smart object that shows a text, an amount and the amount's currency icon.
    /// </summary>
    public interface ICurrencyLabelWithText
    {
        void SetLabel(string text, string amount, Currency currency);
    }
}
