/*
 * Returned when a guest profile is upgraded to Facebook. It holds the status, whose only value is
 * Upgraded, and the resulting profile, both set at construction.
 */
using ZennoNix.UserProfile;

namespace ZennoNix.UserSession
{
    public class GuestProfileUpgradeResult
    {
        public enum UpgradeStatus
        {
            Upgraded
        }

        public GuestProfileUpgradeResult(UpgradeStatus status, UPUser profile)
        {
            Status = status;
            Profile = profile;
        }

        public UpgradeStatus Status
        {
            get;
            private set;
        }

        public UPUser Profile
        {
            get;
            private set;
        }
    }
}
