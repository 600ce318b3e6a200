/*
 * Wraps a raw fishing-place statistics record and passes played time, max weight and total
 * straight through to it. It either wraps an existing record or makes a new empty one; subclasses
 * add the id link.
 */
using ZennoNix.UserProfile.JSONModel;

namespace ZennoNix.UserProfile {
public class UPStatsFishingPlace
	{

        public UPStatsFishingPlace(JMStatsFishingPlace fishingPlaceRaw)
        {
            FishingPlaceRaw = fishingPlaceRaw;
        }

        public UPStatsFishingPlace()
        {
            FishingPlaceRaw = new JMStatsFishingPlace();
        }

        public JMStatsFishingPlace FishingPlaceRaw { get; private set; }

		public long PlayedTime { get{ return FishingPlaceRaw.played_time;; } set{ FishingPlaceRaw.played_time = value; } }

		public float MaxWeight { get{ return FishingPlaceRaw.max_weight; } set{ FishingPlaceRaw.max_weight = value; } }

		public int Total { get{ return FishingPlaceRaw.total; } set{ FishingPlaceRaw.total = value; } }

	}
}
