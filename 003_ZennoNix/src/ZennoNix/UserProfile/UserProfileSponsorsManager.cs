/*
 * Adds a sponsor to the profile's sponsor collection and asks the shared UserProfileManager to
 * update the profile; Profile must be assigned through its setter beforehand.
 */
using ZennoNix.Catalog;
using IxleNor;
using Debug = IxleNor.Debug;
using ZennoNix.Catalog.XMLModel;
using Sponsor = ZennoNix.Catalog.Sponsor;

namespace ZennoNix.UserProfile
{
    public class UserProfileSponsorsManager
    {
        public UserProfileSponsorsManager(UserProfileManager manager)
        {
        }
        
        public UPProfile Profile { get; set; }

        public void AddNewSponsor(Sponsor sponsor)
        {
            Profile.Sponsors.AddObject(sponsor);
            GameObjectGameSingleton<UserProfileManager>.GetInstance().UpdateProfile();
        }
    }
}
