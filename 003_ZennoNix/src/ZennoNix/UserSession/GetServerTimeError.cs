/*
 * Describes a failed server time request, with UnknownError as its only code and an optional
 * description. Both are set only by the constructors.
 */
namespace ZennoNix.UserSession
{
    public class GetServerTimeError
    {
        public enum ErrorCode
        {
            UnknownError            
        }

        public GetServerTimeError(ErrorCode code)
        {
            Code = code;
        }

        public GetServerTimeError(ErrorCode code, string errorDescription)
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
