namespace Minigame
{
    using ZennoNix.Catalog;
    using ZennoNix.UserProfile;

    /// <summary>
    /// Settings handed to a mini-game scene: which scene to load, the location, the tournament and
    /// competitor profiles.
    /// </summary>
    public class MiniGameParams
    {
        // Name of the scene. It should be in GameBundle and added to  BuildSettings.
        public string SceneName { get; set; }
        public FishingLocation Location { get; set; }
        public Tournament Tournament { get; set; }
        public UPProfile[] CompetitorsProfiles { get; set; }
    }
}
