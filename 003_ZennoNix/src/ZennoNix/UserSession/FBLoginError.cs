/*
 * Reports a failed Facebook login as an error code, where UserCanceled marks a cancel by the user,
 * plus an optional description. The constructors are the only place these values are set.
 */
namespace ZennoNix.UserSession
{
    public class FBLoginError
    {
        public enum ErrorCode
        {
            ProfilePreparationError,
            UserCanceled,
            UnknownError
        }

        public FBLoginError(ErrorCode code)
        {
            Code = code;
        }

        public FBLoginError(ErrorCode code, string errorDescription)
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
