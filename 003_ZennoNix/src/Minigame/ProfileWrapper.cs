/*
 * Exposes read-only views of the current user profile for the minigame. Every property goes
 * through the UserProfileManager singleton on each access, so values always reflect the live
 * profile and nothing is cached. Each read of Inventory and OwnedBaits builds new wrapper objects.
 */
using ZennoNix.Resources;
using ZennoNix.UserProfile;
using IxleNor;

namespace Minigame {
    public class ProfileWrapper {
        public ProfileWrapper() {
        }

		public InventoryWrapper Inventory {
			get {
				return new InventoryWrapper(GameObjectGameSingleton<UserProfileManager>.GetInstance()
					.GetProfile().Profile.EquippedItems);
			}
		}

		/// <summary>
		/// Bait items come first, then lure items, in one array. For example, 2 baits and 3 lures
		/// give length 5, with lures at indices 2 to 4.
		/// </summary>
		public BaitWrapper[] OwnedBaits {
			get {
				UPBaseItem[] baits = GameObjectGameSingleton<UserProfileManager>.GetInstance()
					.GetProfile().Profile.BaitsItems;
				UPBaseItem[] lurs = GameObjectGameSingleton<UserProfileManager>.GetInstance()
					.GetProfile().Profile.LureItems;

				BaitWrapper[] result = new BaitWrapper[baits.Length + lurs.Length];
				for (int i = 0; i < baits.Length; i++) {
					// The casts assume BaitsItems holds only UPBaits and LureItems only UPLure;
					// any other element type throws InvalidCastException.
					result[i] = new BaitWrapper((UPBaits)baits[i]);
				}
				for (int i = 0; i < lurs.Length; i++) {
					result[baits.Length + i] = new BaitWrapper((UPLure)lurs[i]);
				}
				return result;
			}
		}

		public int Stamina {
			get {
				return (int)GameObjectGameSingleton<UserProfileManager>.GetInstance()
					.GetProfile().Profile.Stamina.Current;
			}
		}

		public int Energy {
			get {
				return (int)GameObjectGameSingleton<UserProfileManager>.GetInstance()
					.GetProfile().Profile.Energy.Current;
			}
		}

		public int Coins {
			get {
				return GameObjectGameSingleton<UserProfileManager>.GetInstance()
					.GetProfile().Profile.Coins;
			}
		}

		public int Money {
			get {
				return GameObjectGameSingleton<UserProfileManager>.GetInstance()
					.GetProfile().Profile.Money;
			}
		}

		public int Experience {
			get {
				return GameObjectGameSingleton<UserProfileManager>.GetInstance()
					.GetProfile().Profile.Experience;
			}
		}
		public int Level {
			get {
				return GameObjectGameSingleton<UserProfileManager>.GetInstance()
					.GetProfile().Profile.Level;
			}
		}
    }
}
