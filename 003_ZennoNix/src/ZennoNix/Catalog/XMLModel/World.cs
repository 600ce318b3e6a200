/*
 * Describes the site and world-map parts of the catalog as XmlSerializer classes: buildings and
 * their abilities, the building and plant slots of the field and of each lake, fishing locations
 * with their regions and features, and fish species collections. Entries point at one another in
 * two ways. IDREF link classes hold the id text of another entry, while plant slots name blocked
 * building slots by integer Index within the same map. Abilities and record terms are XML choices,
 * resolved either through a parallel array of element names or through the runtime type of the
 * item.
 */
using System;
using System.Xml.Serialization;

// Buildings, slots, plants, lakes, fishing locations, regions, features, fish species collections.
namespace ZennoNix.Catalog.XMLModel
{
	// A building of the player site. SlotTypes and Abilities are required (Abilities may be empty).
	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class Building
	{
		/// <summary>
		/// DataType ID marks this as an xsd:ID, the value that IDREF link attributes elsewhere hold
		/// as text. XML requires it to be unique within the document.
		/// </summary>
		[XmlAttribute(DataType = "ID")]
		public string id { get; set; }
		public string Name { get; set; }
		public Cost Cost { get; set; }
		public Asset Image { get; set; }
		public Asset MapImage { get; set; }
		public BuildingSlotTypes SlotTypes { get; set; }
		public UnlockConditions UnlockConditions { get; set; }
		public BuildingAbilities Abilities { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class BuildingSlotTypes
	{
		[XmlElement("SlotTypeLink")]
		public BuildingSlotTypesSlotTypeLink[] SlotTypeLink { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class BuildingSlotTypesSlotTypeLink { [XmlAttribute(DataType = "IDREF")] public string id { get; set; } }

	// Any number of abilities, in any order; ItemsElementName[i] names the kind of Items[i].
	[Serializable, XmlType(AnonymousType = true)]
	public class BuildingAbilities
	{
		/// <summary>
		/// Each ability element becomes one entry of Items, typed by the attribute that matches its
		/// name. MaximumClientsBonus and MaximumEnergyBonus both map to int, and
		/// LootCollectionUnlock maps to object, so an entry's type alone cannot identify it; read
		/// ItemsElementName at the same index. Example:
		/// &lt;MaximumEnergyBonus&gt;5&lt;/MaximumEnergyBonus&gt; followed by &lt;CoinsIncome&gt;
		/// gives Items {5, BuildingCoinsIncome} and ItemsElementName {MaximumEnergyBonus,
		/// CoinsIncome}.
		/// </summary>
		[XmlElement("BaitGeneration", typeof(BuildingBaitGeneration))]
		[XmlElement("CoinsIncome", typeof(BuildingCoinsIncome))]
		[XmlElement("FishBreedingUnlock", typeof(BuildingFishBreedingUnlock))]
		[XmlElement("LootCollectionUnlock", typeof(object))]
		[XmlElement("MaximumClientsBonus", typeof(int))]
		[XmlElement("MaximumEnergyBonus", typeof(int))]
		[XmlElement("RecordsUnlock", typeof(BuildingRecordsUnlock))]
		[XmlChoiceIdentifier("ItemsElementName")]
		public object[] Items { get; set; }
		/// <summary>
		/// XmlIgnore keeps this array out of the XML itself. The serializer fills it when reading
		/// and consults it when writing, so code that builds Items must supply this array with the
		/// same length and order.
		/// </summary>
		[XmlElement("ItemsElementName")]
		[XmlIgnore]
		public ItemsChoiceType1[] ItemsElementName { get; set; }
	}

	[Serializable, XmlType(IncludeInSchema = false)]
	public enum ItemsChoiceType1
	{
		/// <summary>
		/// Members must spell the XmlElement names above exactly, since the choice identifier pairs
		/// them by name.
		/// </summary>
		BaitGeneration,
		CoinsIncome,
		FishBreedingUnlock,
		LootCollectionUnlock,
		MaximumClientsBonus,
		MaximumEnergyBonus,
		RecordsUnlock
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class BuildingBaitGeneration
	{
		/// <summary>
		/// Amount and CollectionPeriod are plain float elements with no Specified flag, so a
		/// missing element reads as 0.
		/// </summary>
		public float Amount { get; set; }
		public BuildingBaitGenerationBaitItemLink BaitItemLink { get; set; }
		public float CollectionPeriod { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class BuildingBaitGenerationBaitItemLink { [XmlAttribute(DataType = "IDREF")] public string id { get; set; } }

	[Serializable, XmlType(AnonymousType = true)]
	public class BuildingCoinsIncome
	{
		public float CollectionPeriod { get; set; }
		public float IncomeAmount { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class BuildingFishBreedingUnlock
	{
		/// <summary>
		/// Each flag reads as false when its element is absent, so an empty
		/// &lt;FishBreedingUnlock/&gt; allows nothing.
		/// </summary>
		public bool AllowToBreed { get; set; }
		public bool AllowToRemove { get; set; }
		public bool AllowToStore { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class BuildingRecordsUnlock
	{
		/// <summary>
		/// Records repeat directly under &lt;RecordsUnlock&gt; with no wrapper element, one array
		/// entry per &lt;Record&gt;, in document order.
		/// </summary>
		[XmlElement("Record")]
		public BuildingRecordsUnlockRecord[] Record { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class BuildingRecordsUnlockRecord
	{
		public float Duration { get; set; }
		public BuildingRecordsUnlockRecordTerm Term { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class BuildingRecordsUnlockRecordTerm
	{
		/// <summary>
		/// Unlike BuildingAbilities, the two choices map to different classes, so no choice
		/// identifier is needed: test Item with "is" to learn which term was given. Only one term
		/// element is held.
		/// </summary>
		[XmlElement("MaximumFishWeight", typeof(BuildingRecordsUnlockRecordTermMaximumFishWeight))]
		[XmlElement("TotalFishWeight", typeof(BuildingRecordsUnlockRecordTermTotalFishWeight))]
		public object Item { get; set; }
	}

	/// <summary>
	/// Has no members, so the term's meaning is carried only by which element appears, and any
	/// content inside it is not kept.
	/// </summary>
	[Serializable, XmlType(AnonymousType = true)]
	public class BuildingRecordsUnlockRecordTermMaximumFishWeight
	{
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class BuildingRecordsUnlockRecordTermTotalFishWeight
	{
	}

	/// <summary>
	/// Holds nothing but its id, the value that IDREF links point at.
	/// </summary>
	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class BuildingSlotType
	{
		[XmlAttribute(DataType = "ID")]
		public string id { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class PlantSlotType
	{
		[XmlAttribute(DataType = "ID")]
		public string id { get; set; }
	}

	// Slot indexes of one map run 1, 2, 3... in document order.
	[Serializable]
	public class BuildingSlot
	{
		/// <summary>
		/// Index is a child element, not an attribute, and an absent Index reads as 0, outside the
		/// 1, 2, 3 numbering. BuildingSlot has no AnonymousType flag, so it is a named type, reused
		/// by both FieldMap and Lake.
		/// </summary>
		public int Index { get; set; }
		public BuildingSlotSlotTypeLink SlotTypeLink { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class BuildingSlotSlotTypeLink { [XmlAttribute(DataType = "IDREF")] public string id { get; set; } }

	[Serializable]
	public class BuildingSlots
	{
		[XmlElement("BuildingSlot")]
		public BuildingSlot[] BuildingSlot { get; set; }
	}

	// BlocketBuildingSlots is required (it may be empty).
	[Serializable]
	public class PlantSlot
	{
		public int Index { get; set; }
		public PlantSlotSlotTypeLink SlotTypeLink { get; set; }
		/// <summary>
		/// The blocked slots are matched against BuildingSlot.Index values, not against ids.
		/// </summary>
		public PlantSlotBlocketBuildingSlots BlocketBuildingSlots { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class PlantSlotSlotTypeLink { [XmlAttribute(DataType = "IDREF")] public string id { get; set; } }

	[Serializable, XmlType(AnonymousType = true)]
	public class PlantSlotBlocketBuildingSlots
	{
		[XmlElement("BlocketBuildingSlotLink")]
		public PlantSlotBlocketBuildingSlotsBlocketBuildingSlotLink[] BlocketBuildingSlotLink { get; set; }
	}

	// <BlocketBuildingSlotLink index="3"/>: a building slot (by Index) of the same map.
	[Serializable, XmlType(AnonymousType = true)]
	public class PlantSlotBlocketBuildingSlotsBlocketBuildingSlotLink
	{
		/// <summary>
		/// Unlike the IDREF links, index is a plain int attribute, so the serializer only checks
		/// that it parses as an integer. An index that matches no BuildingSlot of the map is not
		/// caught here.
		/// </summary>
		[XmlAttribute]
		public int index { get; set; }
	}

	[Serializable]
	public class PlantSlots
	{
		[XmlElement("PlantSlot")]
		public PlantSlot[] PlantSlot { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class Plant
	{
		[XmlAttribute(DataType = "ID")]
		public string id { get; set; }
		public PlantSlotTypes SlotTypes { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class PlantSlotTypes
	{
		[XmlElement("SlotTypeLink")]
		public PlantSlotTypesSlotTypeLink[] SlotTypeLink { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class PlantSlotTypesSlotTypeLink { [XmlAttribute(DataType = "IDREF")] public string id { get; set; } }

	// The slots of the player's field.
	[Serializable]
	public class FieldMap
	{
		/// <summary>
		/// FieldMap and Lake share the same BuildingSlots and PlantSlots classes, so a change to
		/// either slot class affects both maps.
		/// </summary>
		public BuildingSlots BuildingSlots { get; set; }
		public PlantSlots PlantSlots { get; set; }
	}

	// A lake of the player site.
	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class Lake
	{
		[XmlAttribute(DataType = "ID")]
		public string id { get; set; }
		public string Name { get; set; }
		public BuildingSlots BuildingSlots { get; set; }
		public PlantSlots PlantSlots { get; set; }
		public LakeBuyingCost BuyingCost { get; set; }
		public LakeFishSpeciesList FishSpeciesList { get; set; }
		public LootCollectionMultipliers LootsCollectionsList { get; set; }
		/// <summary>
		/// There is no Specified flag, so a lake without this element reads as 0.
		/// </summary>
		public int MaximumFishSpeciesNumber { get; set; }
		public UnlockConditions UnlockConditions { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class LakeBuyingCost
	{
		public Cost Cost { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class LakeFishSpeciesList
	{
		[XmlElement("FishSpeciesEntry")]
		public LakeFishSpeciesListFishSpeciesEntry[] FishSpeciesEntry { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class LakeFishSpeciesListFishSpeciesEntry
	{
		public LakeFishSpeciesListFishSpeciesEntryFishSpeciesLink FishSpeciesLink { get; set; }
		/// <summary>
		/// Restricted reads as false when its element is absent.
		/// </summary>
		public bool Restricted { get; set; }
		public FishSpeciesAmount StartAmount { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class LakeFishSpeciesListFishSpeciesEntryFishSpeciesLink { [XmlAttribute(DataType = "IDREF")] public string id { get; set; } }

	// A fishing location of the world map; Scene is the name of its minigame scene.
	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class FishingLocation
	{
		[XmlAttribute(DataType = "ID")]
		public string id { get; set; }
		public string Name { get; set; }
		public Asset Image { get; set; }
		public Asset Preview { get; set; }
		public Position PinLocation { get; set; }
		/// <summary>
		/// The element name comes from the property, not the class, so the XML stays &lt;Region&gt;
		/// whatever the class is called. Renaming this property would change the XML.
		/// </summary>
		public FishingLocationRegionRef Region { get; set; }
		public FishingLocationFeatures Features { get; set; }
		public FishSpeciesMultipliers FishSpeciesList { get; set; }
		public LootCollectionMultipliers LootsCollectionsList { get; set; }
		public FishingLocationTournaments Tournaments { get; set; }
		public string Scene { get; set; }
		public UnlockConditions UnlockConditions { get; set; }
	}

	// The <Region> child of a FishingLocation (xsd named this type FishingLocationRegion,
	// which is why the catalog's region type is FishingLocationRegion1; renamed here so that it does
	// not clash with the ZennoNix.Catalog.FishingLocationRegion wrapper).
	[Serializable, XmlType(AnonymousType = true)]
	public class FishingLocationRegionRef
	{
		public FishingLocationRegionRefRegionLink RegionLink { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class FishingLocationRegionRefRegionLink { [XmlAttribute(DataType = "IDREF")] public string id { get; set; } }

	[Serializable, XmlType(AnonymousType = true)]
	public class FishingLocationFeatures
	{
		[XmlElement("FeatureLink")]
		public FishingLocationFeaturesFeatureLink[] FeatureLink { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class FishingLocationFeaturesFeatureLink { [XmlAttribute(DataType = "IDREF")] public string id { get; set; } }

	[Serializable, XmlType(AnonymousType = true)]
	public class FishingLocationTournaments
	{
		[XmlElement("TournamentLink")]
		public FishingLocationTournamentsTournamentLink[] TournamentLink { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class FishingLocationTournamentsTournamentLink { [XmlAttribute(DataType = "IDREF")] public string id { get; set; } }

	// An item of FishingLocationRegionsCatalog (element <FishingLocationRegion>).
	[Serializable, XmlType(AnonymousType = true)]
	public class FishingLocationRegion1
	{
		[XmlAttribute(DataType = "ID")]
		public string id { get; set; }
		public string Name { get; set; }
		public Asset MapImage { get; set; }
		public Position Location { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class FishingLocationFeature
	{
		[XmlAttribute(DataType = "ID")]
		public string id { get; set; }
		public string Title { get; set; }
		public string Description { get; set; }
		public Asset Image { get; set; }
		public FishingLocationFeatureSupportItems SupportItems { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class FishingLocationFeatureSupportItems
	{
		[XmlElement("SupportItemLink")]
		public FishingLocationFeatureSupportItemsSupportItemLink[] SupportItemLink { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class FishingLocationFeatureSupportItemsSupportItemLink { [XmlAttribute(DataType = "IDREF")] public string id { get; set; } }

	/// <summary>
	/// Each of these three wrappers adds one nesting level: its Cost is read from a child
	/// &lt;Cost&gt; element, not from the wrapper element itself.
	/// </summary>
	[Serializable, XmlType(AnonymousType = true)]
	public class FishSpeciesBuyingPrice
	{
		public Cost Cost { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class FishSpeciesBreedCost
	{
		public Cost Cost { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class FishSpeciesStockSellingPrice
	{
		public Cost Cost { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class FishSpeciesCollection
	{
		[XmlAttribute(DataType = "ID")]
		public string id { get; set; }
		public string Title { get; set; }
		/// <summary>
		/// AttractionLevel is a float element that reads as 0 when absent.
		/// </summary>
		public float AttractionLevel { get; set; }
		public FishSpeciesCollectionFishSpeciesList FishSpeciesList { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class FishSpeciesCollectionFishSpeciesList
	{
		/// <summary>
		/// Links repeat directly under the list element, one entry each. Nothing here rejects the
		/// same species id appearing twice.
		/// </summary>
		[XmlElement("FishSpeciesLink")]
		public FishSpeciesCollectionFishSpeciesListFishSpeciesLink[] FishSpeciesLink { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class FishSpeciesCollectionFishSpeciesListFishSpeciesLink { [XmlAttribute(DataType = "IDREF")] public string id { get; set; } }
}
