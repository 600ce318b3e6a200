/*
 * Wraps a raw fishing-places statistics record and passes played time, max weight and total
 * straight through. The parameterless constructor makes an empty raw record; the other wraps an
 * existing one.
 */
using ZennoNix.UserProfile.JSONModel;

namespace ZennoNix.UserProfile
{
    public class UPStatsFishingPlaces
    {

        public UPStatsFishingPlaces(JMStatsFishingPlaces fishingPlaceRaw)
        {
            FishingPlaceRaw = fishingPlaceRaw;
        }

        public UPStatsFishingPlaces()
        {
            FishingPlaceRaw = new JMStatsFishingPlaces();
        }

        public JMStatsFishingPlaces FishingPlaceRaw { get; private set; }

        public long PlayedTime { get { return FishingPlaceRaw.played_time; ; } set { FishingPlaceRaw.played_time = value; } }

        public float MaxWeight { get { return FishingPlaceRaw.max_weight; } set { FishingPlaceRaw.max_weight = value; } }

        public int Total { get { return FishingPlaceRaw.total; } set { FishingPlaceRaw.total = value; } }

    }
}
