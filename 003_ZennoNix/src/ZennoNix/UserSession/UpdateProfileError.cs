/*
 * Describes a failed profile update: a code, an optional description, and the session type that
 * broke. The single-argument constructor leaves the description null and the session type Unknown;
 * UserSessionManager reads Code and BrokenSessionType to decide whether to log in again.
 */
namespace ZennoNix.UserSession
{
    public class UpdateProfileError
    {
        public UpdateProfileError(ErrorCode code)
        {
            Code = code;
            BrokenSessionType = SessionType.Unknown;
        }

        public UpdateProfileError(ErrorCode code, string errorDescription, SessionType brokenSessionType)
        {
            Code = code;
            ErrorDescription = errorDescription;
            BrokenSessionType = brokenSessionType;
        }

        public ErrorCode Code { get; private set; }
        public string ErrorDescription { get; private set; }

        public SessionType BrokenSessionType { get; private set; }

        #region Enumerations

        /// <summary>
        /// NotAuthorized is the only code that starts a re-login; ProfileUpdatedOnAnotheDevice is
        /// created by UserSessionManager itself after re-login.
        /// </summary>
        public enum ErrorCode
        {
            UnknownError,
            NotAuthorized,
            ProfileUpdatedOnAnotheDevice
        }

        public enum SessionType
        {
            Unknown,
            Facebook,
            Guest
        }

        #endregion
    }
}
