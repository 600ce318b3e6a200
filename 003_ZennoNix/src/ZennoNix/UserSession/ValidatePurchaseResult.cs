namespace ZennoNix.UserSession
{
    /// <summary>
    /// Empty success marker handed to purchase validation result handlers; it carries no data.
    /// </summary>
    public class ValidatePurchaseResult
    {
        public ValidatePurchaseResult()
        {
        }
    }
}
