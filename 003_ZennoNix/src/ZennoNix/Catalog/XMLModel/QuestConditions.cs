/*
 * Maps the quest condition elements of the catalog XML for XmlSerializer, one class per element
 * kind. Every class shares CompleteForMoney with its Specified flag, Description and id, then adds
 * kind-specific parameters such as a Count, IDREF links into other catalogs, or flags. Link
 * classes further down wrap a single id attribute each, and two enums give the element names of
 * the CollectFromBuildingsQC choice and the allowed SpecificQC types. No member here validates
 * data, so absent elements keep their constructor or type defaults: null links, 0 counts, false
 * flags.
 */
using System;
using System.Xml.Serialization;

// The *QC elements of Quest.Conditions. Each has CompleteForMoney (optional), Description and
// a fixed id attribute (defaulting to the element name); FriendLink ids are user ids, not catalog ids.
namespace ZennoNix.Catalog.XMLModel
{
	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class AddFishToLakeQC
	{
		/// <summary>
		/// XmlSerializer runs this constructor before reading attributes, so the preset id survives
		/// only when the element has no id attribute; &lt;AddFishToLakeQC id="q1"&gt; replaces it
		/// with q1.
		/// </summary>
		public AddFishToLakeQC()
		{
			id = "AddFishToLakeQC";
		}

		/// <summary>
		/// CompleteForMoney is read as an int element; with no &lt;CompleteForMoney&gt; child it
		/// stays 0.
		/// </summary>
		public int CompleteForMoney { get; set; }
		/// <summary>
		/// The serializer recognises a bool named after a member plus Specified: it sets this to
		/// true when &lt;CompleteForMoney&gt; is read, and writes that element only while it is
		/// true. XmlIgnore keeps the flag itself out of the XML.
		/// </summary>
		[XmlIgnore]
		public bool CompleteForMoneySpecified { get; set; }
		public string Description { get; set; }
		/// <summary>
		/// Both links are optional children; a missing one leaves its property null, and this
		/// condition has no Count.
		/// </summary>
		public AddFishToLakeQCFishSpeciesLink FishSpeciesLink { get; set; }
		public AddFishToLakeQCLakeLink LakeLink { get; set; }
		[XmlAttribute]
		public string id { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class AskForHelpQC
	{
		public AskForHelpQC()
		{
			id = "AskForHelpQC";
		}

		public int CompleteForMoney { get; set; }
		[XmlIgnore]
		public bool CompleteForMoneySpecified { get; set; }
		public string Description { get; set; }
		/// <summary>
		/// Count is a plain int with no Specified flag, so an absent &lt;Count&gt; and
		/// &lt;Count&gt;0&lt;/Count&gt; both give 0.
		/// </summary>
		public int Count { get; set; }
		[XmlAttribute]
		public string id { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class BuildBuildingQC
	{
		public BuildBuildingQC()
		{
			id = "BuildBuildingQC";
		}

		public int CompleteForMoney { get; set; }
		[XmlIgnore]
		public bool CompleteForMoneySpecified { get; set; }
		public string Description { get; set; }
		/// <summary>
		/// Count and BuildingLink are read independently; either may be absent, leaving 0 or null.
		/// </summary>
		public int Count { get; set; }
		public BuildBuildingQCBuildingLink BuildingLink { get; set; }
		[XmlAttribute]
		public string id { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class BuyFishSpeciesQC
	{
		public BuyFishSpeciesQC()
		{
			id = "BuyFishSpeciesQC";
		}

		public int CompleteForMoney { get; set; }
		[XmlIgnore]
		public bool CompleteForMoneySpecified { get; set; }
		public string Description { get; set; }
		/// <summary>
		/// BuyFishSpeciesQC names at most one species and carries no Count.
		/// </summary>
		public BuyFishSpeciesQCFishSpeciesLink FishSpeciesLink { get; set; }
		[XmlAttribute]
		public string id { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class BuyInventoryQC
	{
		public BuyInventoryQC()
		{
			id = "BuyInventoryQC";
		}

		public int CompleteForMoney { get; set; }
		[XmlIgnore]
		public bool CompleteForMoneySpecified { get; set; }
		public string Description { get; set; }
		public int Count { get; set; }
		/// <summary>
		/// InventoryItemLink holds an IDREF id; an inventory link of the same form recurs in
		/// GetInvitationQC, HasInInventoryQC, NoInInventoryQC and SellInventoryQC.
		/// </summary>
		public BuyInventoryQCInventoryItemLink InventoryItemLink { get; set; }
		[XmlAttribute]
		public string id { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class BuyLakeQC
	{
		public BuyLakeQC()
		{
			id = "BuyLakeQC";
		}

		public int CompleteForMoney { get; set; }
		[XmlIgnore]
		public bool CompleteForMoneySpecified { get; set; }
		public string Description { get; set; }
		/// <summary>
		/// Only a lake link, with no count or other parameter.
		/// </summary>
		public BuyLakeQCLakeLink LakeLink { get; set; }
		[XmlAttribute]
		public string id { get; set; }
	}

	// Every link and flag is an optional filter; a left-out one matches any catch.
	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class CatchFishesQC
	{
		/// <summary>
		/// The filters below start null or false, and keep those values until their elements are
		/// read.
		/// </summary>
		public CatchFishesQC()
		{
			id = "CatchFishesQC";
		}

		public int CompleteForMoney { get; set; }
		[XmlIgnore]
		public bool CompleteForMoneySpecified { get; set; }
		public string Description { get; set; }
		public int Count { get; set; }
		/// <summary>
		/// Seven optional IDREF links, each its own wrapper type with one id; any subset may
		/// appear, and each absent one stays null.
		/// </summary>
		public CatchFishesQCFishSpeciesLink FishSpeciesLink { get; set; }
		public CatchFishesQCLocationLink LocationLink { get; set; }
		public CatchFishesQCRodLink RodLink { get; set; }
		public CatchFishesQCReelLink ReelLink { get; set; }
		public CatchFishesQCLureLink LureLink { get; set; }
		public CatchFishesQCBaitLink BaitLink { get; set; }
		public CatchFishesQCFishFoodLink FishFoodLink { get; set; }
		/// <summary>
		/// IsMonsterSpecified is set only when &lt;IsMonster&gt; appears, which separates an absent
		/// flag from an explicit false; IsTrophy and WithHardROE follow the same pattern.
		/// </summary>
		public bool IsMonster { get; set; }
		[XmlIgnore]
		public bool IsMonsterSpecified { get; set; }
		public bool IsTrophy { get; set; }
		[XmlIgnore]
		public bool IsTrophySpecified { get; set; }
		public bool WithHardROE { get; set; }
		[XmlIgnore]
		public bool WithHardROESpecified { get; set; }
		/// <summary>
		/// WeightAtLeast is a float: &lt;WeightAtLeast&gt;2.5&lt;/WeightAtLeast&gt; sets 2.5 and
		/// WeightAtLeastSpecified true, while an absent element leaves 0 and false, so only the
		/// flag tells a 0 limit from no limit.
		/// </summary>
		public float WeightAtLeast { get; set; }
		[XmlIgnore]
		public bool WeightAtLeastSpecified { get; set; }
		[XmlAttribute]
		public string id { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class CatchLootQC
	{
		public CatchLootQC()
		{
			id = "CatchLootQC";
		}

		public int CompleteForMoney { get; set; }
		[XmlIgnore]
		public bool CompleteForMoneySpecified { get; set; }
		public string Description { get; set; }
		/// <summary>
		/// A Count with a single location link; no loot link is declared here.
		/// </summary>
		public int Count { get; set; }
		public CatchLootQCLocationLink LocationLink { get; set; }
		[XmlAttribute]
		public string id { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class ClearPlantQC
	{
		public ClearPlantQC()
		{
			id = "ClearPlantQC";
		}

		public int CompleteForMoney { get; set; }
		[XmlIgnore]
		public bool CompleteForMoneySpecified { get; set; }
		public string Description { get; set; }
		public int Count { get; set; }
		/// <summary>
		/// The link is read from &lt;PlantSlotTypeLink&gt;, so it names a plant slot type id rather
		/// than a plant id.
		/// </summary>
		public ClearPlantQCPlantSlotTypeLink PlantSlotTypeLink { get; set; }
		[XmlAttribute]
		public string id { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class ClearingFindingsQC
	{
		public ClearingFindingsQC()
		{
			id = "ClearingFindingsQC";
		}

		public int CompleteForMoney { get; set; }
		[XmlIgnore]
		public bool CompleteForMoneySpecified { get; set; }
		public string Description { get; set; }
		/// <summary>
		/// Count is the only parameter besides the shared members.
		/// </summary>
		public int Count { get; set; }
		[XmlAttribute]
		public string id { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class CollectBaitsFromBuildingsQC
	{
		public CollectBaitsFromBuildingsQC()
		{
			id = "CollectBaitsFromBuildingsQC";
		}

		public int CompleteForMoney { get; set; }
		[XmlIgnore]
		public bool CompleteForMoneySpecified { get; set; }
		public string Description { get; set; }
		/// <summary>
		/// Only a Count; unlike CollectFromBuildingsQC there is no building link and no Coins
		/// choice.
		/// </summary>
		public int Count { get; set; }
		[XmlAttribute]
		public string id { get; set; }
	}

	// Either <Coins> (coins collected) or <Count> (collections made).
	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class CollectFromBuildingsQC
	{
		/// <summary>
		/// The choice members below start as a null Item and the first enum value.
		/// </summary>
		public CollectFromBuildingsQC()
		{
			id = "CollectFromBuildingsQC";
		}

		/// <summary>
		/// Even here CompleteForMoney keeps its own Specified flag, independent of the Coins or
		/// Count choice.
		/// </summary>
		public int CompleteForMoney { get; set; }
		[XmlIgnore]
		public bool CompleteForMoneySpecified { get; set; }
		public string Description { get; set; }
		public CollectFromBuildingsQCBuildingLink BuildingLink { get; set; }
		/// <summary>
		/// Both XmlElement entries map to Item, and XmlChoiceIdentifier names the member that
		/// records which one was read: &lt;Coins&gt;500&lt;/Coins&gt; gives Item as a boxed int 500
		/// with ItemElementName Coins, and &lt;Count&gt;3&lt;/Count&gt; gives 3 with Count. With
		/// neither, Item stays null and ItemElementName stays Coins, the enum's default, so Item
		/// must be null-checked before unboxing.
		/// </summary>
		[XmlElement("Coins", typeof(int))]
		[XmlElement("Count", typeof(int))]
		[XmlChoiceIdentifier("ItemElementName")]
		public object Item { get; set; }
		/// <summary>
		/// XmlIgnore keeps ItemElementName out of the XML as a node of its own; the serializer
		/// still sets it when reading and uses it to pick Item's element name when writing.
		/// </summary>
		[XmlIgnore]
		public ItemChoiceType2 ItemElementName { get; set; }
		[XmlAttribute]
		public string id { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class CompleteFishSpeciesCollectionQC
	{
		public CompleteFishSpeciesCollectionQC()
		{
			id = "CompleteFishSpeciesCollectionQC";
		}

		public int CompleteForMoney { get; set; }
		[XmlIgnore]
		public bool CompleteForMoneySpecified { get; set; }
		public string Description { get; set; }
		public int Count { get; set; }
		/// <summary>
		/// A Count with one collection link, read from &lt;FishSpeciesCollectionLink&gt;.
		/// </summary>
		public CompleteFishSpeciesCollectionQCFishSpeciesCollectionLink FishSpeciesCollectionLink { get; set; }
		[XmlAttribute]
		public string id { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class CompleteLootsCollectionQC
	{
		public CompleteLootsCollectionQC()
		{
			id = "CompleteLootsCollectionQC";
		}

		public int CompleteForMoney { get; set; }
		[XmlIgnore]
		public bool CompleteForMoneySpecified { get; set; }
		public string Description { get; set; }
		public int Count { get; set; }
		/// <summary>
		/// The element is &lt;LootCollectionLink&gt;, with singular Loot, although the catalog
		/// items are &lt;LootsCollection&gt;; the property name fixes the element name.
		/// </summary>
		public CompleteLootsCollectionQCLootCollectionLink LootCollectionLink { get; set; }
		[XmlAttribute]
		public string id { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class EarnCoinsQC
	{
		public EarnCoinsQC()
		{
			id = "EarnCoinsQC";
		}

		public int CompleteForMoney { get; set; }
		[XmlIgnore]
		public bool CompleteForMoneySpecified { get; set; }
		public string Description { get; set; }
		/// <summary>
		/// A single Count parameter; no coin source filter is declared here.
		/// </summary>
		public int Count { get; set; }
		[XmlAttribute]
		public string id { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class FishingFriendLakeQC
	{
		public FishingFriendLakeQC()
		{
			id = "FishingFriendLakeQC";
		}

		public int CompleteForMoney { get; set; }
		[XmlIgnore]
		public bool CompleteForMoneySpecified { get; set; }
		public string Description { get; set; }
		public int Count { get; set; }
		/// <summary>
		/// FriendLink is read from a plain attribute, so its id is typed as any string rather than
		/// as IDREF.
		/// </summary>
		public FishingFriendLakeQCFriendLink FriendLink { get; set; }
		[XmlAttribute]
		public string id { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class FishSpeciesAmountQC
	{
		public FishSpeciesAmountQC()
		{
			id = "FishSpeciesAmountQC";
		}

		public int CompleteForMoney { get; set; }
		[XmlIgnore]
		public bool CompleteForMoneySpecified { get; set; }
		public string Description { get; set; }
		public FishSpeciesAmountQCLakeLink LakeLink { get; set; }
		public FishSpeciesAmountQCFishSpeciesLink FishSpeciesLink { get; set; }
		/// <summary>
		/// Amount is read into FishSpeciesAmount alongside a lake link and a species link; there is
		/// no Count here.
		/// </summary>
		public FishSpeciesAmount Amount { get; set; }
		[XmlAttribute]
		public string id { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class GetInvitationQC
	{
		public GetInvitationQC()
		{
			id = "GetInvitationQC";
		}

		public int CompleteForMoney { get; set; }
		[XmlIgnore]
		public bool CompleteForMoneySpecified { get; set; }
		public string Description { get; set; }
		/// <summary>
		/// One inventory link and no Count.
		/// </summary>
		public GetInvitationQCInventoryItemLink InventoryItemLink { get; set; }
		[XmlAttribute]
		public string id { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class GiveGiftsQC
	{
		public GiveGiftsQC()
		{
			id = "GiveGiftsQC";
		}

		public int CompleteForMoney { get; set; }
		[XmlIgnore]
		public bool CompleteForMoneySpecified { get; set; }
		public string Description { get; set; }
		/// <summary>
		/// Only a Count; the gifts themselves are not named.
		/// </summary>
		public int Count { get; set; }
		[XmlAttribute]
		public string id { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class HasBuildingQC
	{
		public HasBuildingQC()
		{
			id = "HasBuildingQC";
		}

		public int CompleteForMoney { get; set; }
		[XmlIgnore]
		public bool CompleteForMoneySpecified { get; set; }
		public string Description { get; set; }
		/// <summary>
		/// A Count and one building link; NoBuildingQC has the same link but no Count.
		/// </summary>
		public int Count { get; set; }
		public HasBuildingQCBuildingLink BuildingLink { get; set; }
		[XmlAttribute]
		public string id { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class HasFishInInventoryQC
	{
		public HasFishInInventoryQC()
		{
			id = "HasFishInInventoryQC";
		}

		public int CompleteForMoney { get; set; }
		[XmlIgnore]
		public bool CompleteForMoneySpecified { get; set; }
		public string Description { get; set; }
		/// <summary>
		/// A single species link with no count.
		/// </summary>
		public HasFishInInventoryQCFishSpeciesLink FishSpeciesLink { get; set; }
		[XmlAttribute]
		public string id { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class HasInInventoryQC
	{
		public HasInInventoryQC()
		{
			id = "HasInInventoryQC";
		}

		public int CompleteForMoney { get; set; }
		[XmlIgnore]
		public bool CompleteForMoneySpecified { get; set; }
		public string Description { get; set; }
		/// <summary>
		/// A Count plus an inventory link, the counted form of the link-only shape in
		/// NoInInventoryQC.
		/// </summary>
		public int Count { get; set; }
		public HasInInventoryQCInventoryItemLink InventoryItemLink { get; set; }
		[XmlAttribute]
		public string id { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class HasResourceQC
	{
		public HasResourceQC()
		{
			id = "HasResourceQC";
		}

		public int CompleteForMoney { get; set; }
		[XmlIgnore]
		public bool CompleteForMoneySpecified { get; set; }
		public string Description { get; set; }
		/// <summary>
		/// Four separate int elements; each absent one reads 0 with no Specified flag, so
		/// &lt;Coins&gt;0&lt;/Coins&gt; and a missing &lt;Coins&gt; cannot be told apart.
		/// </summary>
		public int Coins { get; set; }
		public int Money { get; set; }
		public int Reputation { get; set; }
		public int Attraction { get; set; }
		[XmlAttribute]
		public string id { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class HasSponsorQC
	{
		public HasSponsorQC()
		{
			id = "HasSponsorQC";
		}

		public int CompleteForMoney { get; set; }
		[XmlIgnore]
		public bool CompleteForMoneySpecified { get; set; }
		public string Description { get; set; }
		/// <summary>
		/// SponsorLink names a Sponsor's id attribute.
		/// </summary>
		public HasSponsorQCSponsorLink SponsorLink { get; set; }
		[XmlAttribute]
		public string id { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class HelpFriendInBuildingsQC
	{
		public HelpFriendInBuildingsQC()
		{
			id = "HelpFriendInBuildingsQC";
		}

		public int CompleteForMoney { get; set; }
		[XmlIgnore]
		public bool CompleteForMoneySpecified { get; set; }
		public string Description { get; set; }
		public int Count { get; set; }
		/// <summary>
		/// A Count with a friend link; as in the other FriendLink classes, the id is a plain
		/// attribute.
		/// </summary>
		public HelpFriendInBuildingsQCFriendLink FriendLink { get; set; }
		[XmlAttribute]
		public string id { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class JoinTournamentQC
	{
		public JoinTournamentQC()
		{
			id = "JoinTournamentQC";
		}

		public int CompleteForMoney { get; set; }
		[XmlIgnore]
		public bool CompleteForMoneySpecified { get; set; }
		public string Description { get; set; }
		public int Count { get; set; }
		/// <summary>
		/// TournamentLink names a Tournament's id and is optional like every link.
		/// </summary>
		public JoinTournamentQCTournamentLink TournamentLink { get; set; }
		/// <summary>
		/// IsAdvanced has no Specified flag, so an absent element reads false.
		/// </summary>
		public bool IsAdvanced { get; set; }
		[XmlAttribute]
		public string id { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class NoBuildingQC
	{
		public NoBuildingQC()
		{
			id = "NoBuildingQC";
		}

		public int CompleteForMoney { get; set; }
		[XmlIgnore]
		public bool CompleteForMoneySpecified { get; set; }
		public string Description { get; set; }
		/// <summary>
		/// Building link only; there is no Count here, unlike HasBuildingQC.
		/// </summary>
		public NoBuildingQCBuildingLink BuildingLink { get; set; }
		[XmlAttribute]
		public string id { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class NoInInventoryQC
	{
		public NoInInventoryQC()
		{
			id = "NoInInventoryQC";
		}

		public int CompleteForMoney { get; set; }
		[XmlIgnore]
		public bool CompleteForMoneySpecified { get; set; }
		public string Description { get; set; }
		/// <summary>
		/// Only the inventory link; unlike HasInInventoryQC there is no Count.
		/// </summary>
		public NoInInventoryQCInventoryItemLink InventoryItemLink { get; set; }
		[XmlAttribute]
		public string id { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class RemoveFishFromLakeQC
	{
		public RemoveFishFromLakeQC()
		{
			id = "RemoveFishFromLakeQC";
		}

		public int CompleteForMoney { get; set; }
		[XmlIgnore]
		public bool CompleteForMoneySpecified { get; set; }
		public string Description { get; set; }
		/// <summary>
		/// The lake link is declared first and the species link second, the reverse of
		/// AddFishToLakeQC; XmlSerializer writes elements in declaration order.
		/// </summary>
		public RemoveFishFromLakeQCLakeLink LakeLink { get; set; }
		public RemoveFishFromLakeQCFishSpeciesLink FishSpeciesLink { get; set; }
		[XmlAttribute]
		public string id { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class RiseReputationQC
	{
		public RiseReputationQC()
		{
			id = "RiseReputationQC";
		}

		public int CompleteForMoney { get; set; }
		[XmlIgnore]
		public bool CompleteForMoneySpecified { get; set; }
		public string Description { get; set; }
		/// <summary>
		/// The target is a &lt;Reputation&gt; int rather than a Count.
		/// </summary>
		public int Reputation { get; set; }
		[XmlAttribute]
		public string id { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class SellInventoryQC
	{
		public SellInventoryQC()
		{
			id = "SellInventoryQC";
		}

		public int CompleteForMoney { get; set; }
		[XmlIgnore]
		public bool CompleteForMoneySpecified { get; set; }
		public string Description { get; set; }
		/// <summary>
		/// A Count and an inventory link, both optional as elements.
		/// </summary>
		public int Count { get; set; }
		public SellInventoryQCInventoryItemLink InventoryItemLink { get; set; }
		[XmlAttribute]
		public string id { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class SellLargeStockOfFishQC
	{
		public SellLargeStockOfFishQC()
		{
			id = "SellLargeStockOfFishQC";
		}

		public int CompleteForMoney { get; set; }
		[XmlIgnore]
		public bool CompleteForMoneySpecified { get; set; }
		public string Description { get; set; }
		/// <summary>
		/// Only a Count; no species link is declared on this class.
		/// </summary>
		public int Count { get; set; }
		[XmlAttribute]
		public string id { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class ServeClientsQC
	{
		public ServeClientsQC()
		{
			id = "ServeClientsQC";
		}

		public int CompleteForMoney { get; set; }
		[XmlIgnore]
		public bool CompleteForMoneySpecified { get; set; }
		public string Description { get; set; }
		public int Count { get; set; }
		/// <summary>
		/// A Count and a ClientTypeLink naming a ClientType's id.
		/// </summary>
		public ServeClientsQCClientTypeLink ClientTypeLink { get; set; }
		[XmlAttribute]
		public string id { get; set; }
	}

	// A condition checked by code, chosen by Type.
	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class SpecificQC
	{
		/// <summary>
		/// The preset id is SpecificQC whatever Type holds; Type alone tells the kinds apart.
		/// </summary>
		public SpecificQC()
		{
			id = "SpecificQC";
		}

		public int CompleteForMoney { get; set; }
		[XmlIgnore]
		public bool CompleteForMoneySpecified { get; set; }
		public string Description { get; set; }
		/// <summary>
		/// Type is read from element text that must equal a SpecificQCType member name, as in
		/// &lt;Type&gt;HurryByAskingHelp&lt;/Type&gt;; any other text makes deserialization fail,
		/// and a missing &lt;Type&gt; leaves FixItem, the enum's zero value.
		/// </summary>
		public SpecificQCType Type { get; set; }
		[XmlAttribute]
		public string id { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class TravelToLocationQC
	{
		public TravelToLocationQC()
		{
			id = "TravelToLocationQC";
		}

		public int CompleteForMoney { get; set; }
		[XmlIgnore]
		public bool CompleteForMoneySpecified { get; set; }
		public string Description { get; set; }
		/// <summary>
		/// One location link; the same link shape appears in CatchFishesQC and CatchLootQC.
		/// </summary>
		public TravelToLocationQCLocationLink LocationLink { get; set; }
		[XmlAttribute]
		public string id { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class UpgradeBuildingQC
	{
		public UpgradeBuildingQC()
		{
			id = "UpgradeBuildingQC";
		}

		public int CompleteForMoney { get; set; }
		[XmlIgnore]
		public bool CompleteForMoneySpecified { get; set; }
		public string Description { get; set; }
		public int Count { get; set; }
		/// <summary>
		/// A Count plus a building link, the same shape as BuildBuildingQC.
		/// </summary>
		public UpgradeBuildingQCBuildingLink BuildingLink { get; set; }
		[XmlAttribute]
		public string id { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class UseFishFoodQC
	{
		public UseFishFoodQC()
		{
			id = "UseFishFoodQC";
		}

		public int CompleteForMoney { get; set; }
		[XmlIgnore]
		public bool CompleteForMoneySpecified { get; set; }
		public string Description { get; set; }
		public int Count { get; set; }
		/// <summary>
		/// A Count and one fish food link.
		/// </summary>
		public UseFishFoodQCFishFoodLink FishFoodLink { get; set; }
		[XmlAttribute]
		public string id { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class VisitFriendQC
	{
		public VisitFriendQC()
		{
			id = "VisitFriendQC";
		}

		public int CompleteForMoney { get; set; }
		[XmlIgnore]
		public bool CompleteForMoneySpecified { get; set; }
		public string Description { get; set; }
		public int Count { get; set; }
		/// <summary>
		/// A Count with a friend link held as a plain attribute.
		/// </summary>
		public VisitFriendQCFriendLink FriendLink { get; set; }
		[XmlAttribute]
		public string id { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class WinTournamentQC
	{
		public WinTournamentQC()
		{
			id = "WinTournamentQC";
		}

		public int CompleteForMoney { get; set; }
		[XmlIgnore]
		public bool CompleteForMoneySpecified { get; set; }
		public string Description { get; set; }
		public int Count { get; set; }
		public WinTournamentQCTournamentLink TournamentLink { get; set; }
		/// <summary>
		/// IsAdvanced reads false when absent, as in JoinTournamentQC, whose shape this class
		/// repeats.
		/// </summary>
		public bool IsAdvanced { get; set; }
		[XmlAttribute]
		public string id { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class AcquireLargeStockOfFishQCFishSpeciesLink { [XmlAttribute(DataType = "IDREF")] public string id { get; set; } }

	/// <summary>
	/// Each link class wraps one id attribute; DataType IDREF types it as a reference to an xs:ID
	/// elsewhere in the document, and the class stores only the string.
	/// </summary>
	[Serializable, XmlType(AnonymousType = true)]
	public class AddFishToLakeQCLakeLink { [XmlAttribute(DataType = "IDREF")] public string id { get; set; } }

	[Serializable, XmlType(AnonymousType = true)]
	public class BuildBuildingQCBuildingLink { [XmlAttribute(DataType = "IDREF")] public string id { get; set; } }

	[Serializable, XmlType(AnonymousType = true)]
	public class BuyFishSpeciesQCFishSpeciesLink { [XmlAttribute(DataType = "IDREF")] public string id { get; set; } }

	[Serializable, XmlType(AnonymousType = true)]
	public class BuyInventoryQCInventoryItemLink { [XmlAttribute(DataType = "IDREF")] public string id { get; set; } }

	[Serializable, XmlType(AnonymousType = true)]
	public class BuyLakeQCLakeLink { [XmlAttribute(DataType = "IDREF")] public string id { get; set; } }

	[Serializable, XmlType(AnonymousType = true)]
	public class CatchFishesQCFishSpeciesLink { [XmlAttribute(DataType = "IDREF")] public string id { get; set; } }

	[Serializable, XmlType(AnonymousType = true)]
	public class CatchFishesQCLocationLink { [XmlAttribute(DataType = "IDREF")] public string id { get; set; } }

	/// <summary>
	/// There is one link type per CatchFishesQC filter, so the XML names them separately, for
	/// example &lt;RodLink id="..."/&gt; and &lt;BaitLink id="..."/&gt;.
	/// </summary>
	[Serializable, XmlType(AnonymousType = true)]
	public class CatchFishesQCRodLink { [XmlAttribute(DataType = "IDREF")] public string id { get; set; } }

	[Serializable, XmlType(AnonymousType = true)]
	public class CatchFishesQCReelLink { [XmlAttribute(DataType = "IDREF")] public string id { get; set; } }

	[Serializable, XmlType(AnonymousType = true)]
	public class CatchFishesQCLureLink { [XmlAttribute(DataType = "IDREF")] public string id { get; set; } }

	[Serializable, XmlType(AnonymousType = true)]
	public class CatchFishesQCBaitLink { [XmlAttribute(DataType = "IDREF")] public string id { get; set; } }

	[Serializable, XmlType(AnonymousType = true)]
	public class CatchFishesQCFishFoodLink { [XmlAttribute(DataType = "IDREF")] public string id { get; set; } }

	[Serializable, XmlType(AnonymousType = true)]
	public class CatchLootQCLocationLink { [XmlAttribute(DataType = "IDREF")] public string id { get; set; } }

	[Serializable, XmlType(AnonymousType = true)]
	public class ClearPlantQCPlantSlotTypeLink { [XmlAttribute(DataType = "IDREF")] public string id { get; set; } }

	[Serializable, XmlType(AnonymousType = true)]
	public class CollectFromBuildingsQCBuildingLink { [XmlAttribute(DataType = "IDREF")] public string id { get; set; } }

	[Serializable, XmlType(AnonymousType = true)]
	public class CompleteFishSpeciesCollectionQCFishSpeciesCollectionLink { [XmlAttribute(DataType = "IDREF")] public string id { get; set; } }

	[Serializable, XmlType(AnonymousType = true)]
	public class CompleteLootsCollectionQCLootCollectionLink { [XmlAttribute(DataType = "IDREF")] public string id { get; set; } }

	/// <summary>
	/// No DataType here, so the id is typed as a plain string rather than as IDREF.
	/// </summary>
	[Serializable, XmlType(AnonymousType = true)]
	public class FishingFriendLakeQCFriendLink { [XmlAttribute] public string id { get; set; } }

	[Serializable, XmlType(AnonymousType = true)]
	public class FishSpeciesAmountQCLakeLink { [XmlAttribute(DataType = "IDREF")] public string id { get; set; } }

	[Serializable, XmlType(AnonymousType = true)]
	public class FishSpeciesAmountQCFishSpeciesLink { [XmlAttribute(DataType = "IDREF")] public string id { get; set; } }

	[Serializable, XmlType(AnonymousType = true)]
	public class GetInvitationQCInventoryItemLink { [XmlAttribute(DataType = "IDREF")] public string id { get; set; } }

	[Serializable, XmlType(AnonymousType = true)]
	public class HasBuildingQCBuildingLink { [XmlAttribute(DataType = "IDREF")] public string id { get; set; } }

	[Serializable, XmlType(AnonymousType = true)]
	public class HasFishInInventoryQCFishSpeciesLink { [XmlAttribute(DataType = "IDREF")] public string id { get; set; } }

	[Serializable, XmlType(AnonymousType = true)]
	public class HasInInventoryQCInventoryItemLink { [XmlAttribute(DataType = "IDREF")] public string id { get; set; } }

	[Serializable, XmlType(AnonymousType = true)]
	public class HasSponsorQCSponsorLink { [XmlAttribute(DataType = "IDREF")] public string id { get; set; } }

	[Serializable, XmlType(AnonymousType = true)]
	public class HelpFriendInBuildingsQCFriendLink { [XmlAttribute] public string id { get; set; } }

	[Serializable, XmlType(AnonymousType = true)]
	public class JoinTournamentQCTournamentLink { [XmlAttribute(DataType = "IDREF")] public string id { get; set; } }

	[Serializable, XmlType(AnonymousType = true)]
	public class NoBuildingQCBuildingLink { [XmlAttribute(DataType = "IDREF")] public string id { get; set; } }

	[Serializable, XmlType(AnonymousType = true)]
	public class NoInInventoryQCInventoryItemLink { [XmlAttribute(DataType = "IDREF")] public string id { get; set; } }

	[Serializable, XmlType(AnonymousType = true)]
	public class RemoveFishFromLakeQCLakeLink { [XmlAttribute(DataType = "IDREF")] public string id { get; set; } }

	[Serializable, XmlType(AnonymousType = true)]
	public class RemoveFishFromLakeQCFishSpeciesLink { [XmlAttribute(DataType = "IDREF")] public string id { get; set; } }

	[Serializable, XmlType(AnonymousType = true)]
	public class SellInventoryQCInventoryItemLink { [XmlAttribute(DataType = "IDREF")] public string id { get; set; } }

	[Serializable, XmlType(AnonymousType = true)]
	public class ServeClientsQCClientTypeLink { [XmlAttribute(DataType = "IDREF")] public string id { get; set; } }

	[Serializable, XmlType(AnonymousType = true)]
	public class TravelToLocationQCLocationLink { [XmlAttribute(DataType = "IDREF")] public string id { get; set; } }

	[Serializable, XmlType(AnonymousType = true)]
	public class UpgradeBuildingQCBuildingLink { [XmlAttribute(DataType = "IDREF")] public string id { get; set; } }

	[Serializable, XmlType(AnonymousType = true)]
	public class UseFishFoodQCFishFoodLink { [XmlAttribute(DataType = "IDREF")] public string id { get; set; } }

	[Serializable, XmlType(AnonymousType = true)]
	public class VisitFriendQCFriendLink { [XmlAttribute] public string id { get; set; } }

	[Serializable, XmlType(AnonymousType = true)]
	public class WinTournamentQCTournamentLink { [XmlAttribute(DataType = "IDREF")] public string id { get; set; } }

	// Element names of the CollectFromBuildingsQC choice.
	[Serializable, XmlType(IncludeInSchema = false)]
	public enum ItemChoiceType2
	{
		/// <summary>
		/// Member names must equal the XmlElement names on CollectFromBuildingsQC.Item;
		/// IncludeInSchema false keeps this helper enum out of any generated schema.
		/// </summary>
		Coins,
		Count
	}

	/// <summary>
	/// Member names are the exact XML texts accepted for SpecificQC.Type; declaration order fixes
	/// the numeric values, so FixItem is 0 and the default.
	/// </summary>
	[Serializable, XmlType(AnonymousType = true)]
	public enum SpecificQCType
	{
		FixItem,
		HaveNewNeighbour,
		HurryByAskingHelp,
		WaitEnergyRestoring
	}
}
