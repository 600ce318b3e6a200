/*
 * Wraps a bait inventory item, exposing its catalog bait data and a stack amount stored in the raw
 * JMItem.
 */
using JsonCSharpClassGenerator;
using Newtonsoft.Json.Linq;
using ZennoNix.UserProfile.JSONModel;
using IxleNor;

namespace ZennoNix.UserProfile {
	public class UPBaits : UPBaseItem, IUPCountableItem, IUPEquippableItem {
		public UPBaits(JMItem itemRaw) : base(itemRaw) {}
		public UPBaits(Catalog.Baits item, int amount) : base(item) { Amount = amount; }
		public UPBaits(Catalog.Baits item) : base(item) { Amount = 1; }

		public Catalog.FishSpeciesProbabilityWeights FishSpeciesProbabilityWeightMult { get { return ((Catalog.Baits)BaseItemType).FishSpecies; } }

		public Catalog.ICountableInventoryItem CountableType { get { return (Catalog.Baits)BaseItemType; } }
		
		/// <summary>
		/// Amount reads and writes ItemRaw.amount, a nullable int; the getter only asserts it has a
		/// value, and taking .Value of an empty nullable throws, so a raw item without amount fails
		/// on read.
		/// </summary>
		public int Amount {
			get { 
				Debug.Assert(ItemRaw.amount != null, "ItemRaw.amount != null");
				return ItemRaw.amount.Value; 
			}
			set { ItemRaw.amount = value; }
		}
		
		public override string ToString() {
			return base.ToString() + "/amount: " + Amount;
		}
	}
}
