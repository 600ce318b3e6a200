/*
 * Describes why upgrading a guest profile to Facebook failed, with an optional description. The
 * login flow treats FBAuthCancelled and FBProfileAlreadyExist as expected outcomes and logs any
 * other code as an error.
 */
namespace ZennoNix.UserSession
{
    public class GuestProfileUpgradeError
    {
        public enum ErrorCode
        {
            UnknownError,
            FBAuthFailed,
            FBAuthCancelled,
            FBProfileAlreadyExist,
            GuestReAuthFailed
        }

        public GuestProfileUpgradeError(ErrorCode code)
        {
            Code = code;
        }

        public GuestProfileUpgradeError(ErrorCode code, string errorDescription)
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
