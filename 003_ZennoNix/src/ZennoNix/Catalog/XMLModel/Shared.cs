using System;
using System.Xml.Serialization;

// Types shared by several catalogs: assets, costs, rewards, unlock conditions, weights.
namespace ZennoNix.Catalog.XMLModel
{
	// A resource path, e.g. <Image><Path>Pictures/rod_1</Path></Image>; forward slashes only.
	[Serializable]
	public class Asset
	{
		public string Path { get; set; }
	}

	// A price in coins and money (premium currency).
	[Serializable]
	public class Cost
	{
		public int Coins { get; set; }
		public int Money { get; set; }
	}

	// What a quest, tournament, client, lottery day or purchase gives. Absent amounts are 0;
	// Fishes and InventoryItems may be left out.
	[Serializable]
	public class Reward
	{
		public int Coins { get; set; }
		public int Money { get; set; }
		public int Energy { get; set; }
		public int Stamina { get; set; }
		public int Expirience { get; set; }
		public int Reputation { get; set; }
		public RewardFishes Fishes { get; set; }
		public RewardInventoryItems InventoryItems { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class RewardFishes
	{
		[XmlElement("FishSpeciesLink")]
		public RewardFishesFishSpeciesLink[] FishSpeciesLink { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class RewardFishesFishSpeciesLink { [XmlAttribute(DataType = "IDREF")] public string id { get; set; } }

	[Serializable, XmlType(AnonymousType = true)]
	public class RewardInventoryItems
	{
		[XmlElement("ItemsPack")]
		public ItemsPack[] ItemsPack { get; set; }
	}

	// Count pieces of one inventory item.
	[Serializable]
	public class ItemsPack
	{
		public int Count { get; set; }
		public ItemsPackItemLink ItemLink { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class ItemsPackItemLink { [XmlAttribute(DataType = "IDREF")] public string id { get; set; } }

	// Alternative unlock variants: the item is unlocked when any one UnlockCondition holds.
	// The element itself is required wherever it appears (the wrappers read .UnlockCondition).
	[Serializable]
	public class UnlockConditions
	{
		[XmlElement("UnlockCondition")]
		public UnlockCondition[] UnlockCondition { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class UnlockConditionSponsors
	{
		[XmlElement("SponsorLink")]
		public UnlockConditionSponsorsSponsorLink[] SponsorLink { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class UnlockConditionSponsorsSponsorLink { [XmlAttribute(DataType = "IDREF")] public string id { get; set; } }

	[Serializable, XmlType(AnonymousType = true)]
	public class UnlockConditionQuest
	{
		[XmlElement("QuestLink")]
		public UnlockConditionQuestQuestLink[] QuestLink { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class UnlockConditionQuestQuestLink { [XmlAttribute(DataType = "IDREF")] public string id { get; set; } }

	[Serializable, XmlType(AnonymousType = true)]
	public class UnlockConditionItemsItemLink { [XmlAttribute(DataType = "IDREF")] public string id { get; set; } }

	// Element names of the UnlockCondition choice.
	[Serializable, XmlType(IncludeInSchema = false)]
	public enum ItemsChoiceType
	{
		AskFriend,
		BuyForMoney,
		Items,
		Level,
		NeighboursNumber,
		Quest,
		Sponsors
	}

	// How much of a species a lake holds; callers compare by this order.
	[Serializable]
	public enum FishSpeciesAmount
	{
		none,
		small,
		normal,
		abundant
	}

	// Per-species weights (location catch chances, lure/bait/fish food effect).
	[Serializable]
	public class FishSpeciesMultipliers
	{
		[XmlElement("FishSpeciesMultiplier")]
		public FishSpeciesMultiplier[] FishSpeciesMultiplier { get; set; }
	}

	[Serializable]
	public class FishSpeciesMultiplier
	{
		public FishSpeciesMultiplierFishSpeciesLink FishSpeciesLink { get; set; }
		public float Multiplier { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class FishSpeciesMultiplierFishSpeciesLink { [XmlAttribute(DataType = "IDREF")] public string id { get; set; } }

	// Per-loot-collection weights of a lake or fishing location.
	[Serializable]
	public class LootCollectionMultipliers
	{
		[XmlElement("LootCollectionMultiplier")]
		public LootCollectionMultiplier[] LootCollectionMultiplier { get; set; }
	}

	[Serializable]
	public class LootCollectionMultiplier
	{
		public LootCollectionMultiplierLootCollectionLink LootCollectionLink { get; set; }
		public float Multiplier { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class LootCollectionMultiplierLootCollectionLink { [XmlAttribute(DataType = "IDREF")] public string id { get; set; } }
}
