/*
 * Wraps the profile produced by a successful Facebook login, set once in the constructor.
 */
using ZennoNix.UserProfile;

namespace ZennoNix.UserSession
{
    public class FBLoginResult
    {        
        public FBLoginResult( UPUser profile )
        {
            Profile = profile;
        }

        public UPUser Profile
        {
            get;
            private set;
        }
    }
}
