/*
 * Holds the profile returned by an automatic login and whether that login was as a guest or
 * through Facebook. Both values are fixed at construction.
 */
using System;
using ZennoNix.UserProfile;

namespace ZennoNix.UserSession
{
    public class AutoLoginResult
    {
        public enum LoginType
        {
            Guest,
            Facebook
        }

        public AutoLoginResult(UPUser profile, LoginType loginType)
        {
            Profile = profile;
            Type = loginType;
        }

        public UPUser Profile
        {
            get;
            private set;
        }

        public LoginType Type
        {
            get;
            private set;
        }
    }
}
