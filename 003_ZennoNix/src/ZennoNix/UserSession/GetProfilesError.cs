/*
 * Describes a failed profiles request. UnknownError is the only code, and the description stays
 * null when the one-argument constructor is used.
 */
namespace ZennoNix.UserSession
{
    public class GetProfilesError
    {
        public enum ErrorCode
        {
            UnknownError
        }

        public GetProfilesError(ErrorCode code)
        {
            Code = code;
        }

        public GetProfilesError(ErrorCode code, string errorDescription)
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
