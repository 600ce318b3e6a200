/*
 * Carries why an automatic login failed: an error code and, when the two-argument constructor is
 * used, a description. Both are set only at construction.
 */
namespace ZennoNix.UserSession
{
    public class AutoLoginError
    {
        public enum ErrorCode
        {
            InvalidSavedSession,
            ProfilePreparationError,
            UnknownError
        }

        public AutoLoginError(ErrorCode code)
        {
            Code = code;
        }

        public AutoLoginError(ErrorCode code, string errorDescription)
        {
            Code = code;
            ErrorDescription = errorDescription;
        }

        public ErrorCode Code
        {
            get;
            private set;
        }

        public string ErrorDescription
        {
            get;
            private set;
        }
    }
}
