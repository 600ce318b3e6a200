/*
 * Describes a failed guest login with one of two codes and an optional description. The
 * one-argument constructor leaves the description null.
 */
namespace ZennoNix.UserSession
{
    public class GuestLoginError
    {
        public enum ErrorCode
        {
            ProfilePreparationError,
            UnknownError
        }

        public GuestLoginError(ErrorCode code)
        {
            Code = code;
        }

        public GuestLoginError(ErrorCode code, string errorDescription)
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
