/*
 * Wraps the profile produced by a successful guest login, set once in the constructor.
 */
namespace ZennoNix.UserSession
{
    public class GuestLoginResult
    {        
        public GuestLoginResult( ZennoNix.UserProfile.UPUser profile )
        {
            Profile = profile;
        }

        public ZennoNix.UserProfile.UPUser Profile
        {
            get;
            private set;
        }
    }
}
