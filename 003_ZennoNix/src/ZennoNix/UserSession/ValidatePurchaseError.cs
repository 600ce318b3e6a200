/*
 * Describes a failed purchase validation: a code whose only defined value is UnknownError, and an
 * optional description that the single-argument constructor leaves null.
 */
namespace ZennoNix.UserSession
{
    public class ValidatePurchaseError
    {
        public ValidatePurchaseError(ErrorCode code)
        {
            Code = code;
        }

        public ValidatePurchaseError(ErrorCode code, string errorDescription)
        {
            Code = code;
            ErrorDescription = errorDescription;
        }

        public ErrorCode Code { get; private set; }
        public string ErrorDescription { get; private set; }

        #region Enumerations

        public enum ErrorCode
        {
            UnknownError
        }
        #endregion
    }
}
