/*
 * Wraps the array of profiles returned by a profiles request, set once in the constructor.
 */
using ZennoNix.UserProfile;

namespace ZennoNix.UserSession
{
    public class GetProfilesResult
    {        
        public GetProfilesResult( UPUser[] profiles )
        {
            Profiles = profiles;
        }

        public UPUser[] Profiles
        {
            get;
            private set;
        }
    }
}
