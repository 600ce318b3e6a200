/*
 * Maps the catalog XML onto classes that XmlSerializer can read. Each class here stands for one
 * container element and holds an array of its item elements, while InventoryCatalog and PlayerSite
 * group further containers instead. The item types themselves are mapped in the sibling model
 * files. Nothing here runs logic: the serializer builds each object with its parameterless
 * constructor and fills properties from the matching child elements, so element names and property
 * names must stay in step.
 */
using System;
using System.Xml.Serialization;

// The child catalogs of the root <Catalog>, each a list of its item elements.
namespace ZennoNix.Catalog.XMLModel
{
	/// <summary>
	/// AnonymousType marks the type as an inline, unnamed schema type, and with no XmlRoot each
	/// wrapper is read only as a child element. Serializable matters for binary serialization only;
	/// XmlSerializer ignores it.
	/// </summary>
	[Serializable, XmlType(AnonymousType = true)]
	public class FishSpeciesCatalog
	{
		/// <summary>
		/// XmlElement on the array flattens it: each &lt;FishSpecies&gt; sits directly under the
		/// container with no extra wrapper element, and the array holds them in document order.
		/// </summary>
		[XmlElement("FishSpecies")]
		public FishSpecies[] FishSpecies { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class FishSpeciesCollectionsCatalog
	{
		[XmlElement("FishSpeciesCollection")]
		public FishSpeciesCollection[] FishSpeciesCollection { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class BuildingSlotTypesCatalog
	{
		[XmlElement("BuildingSlotType")]
		public BuildingSlotType[] BuildingSlotType { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class BuildingsCatalog
	{
		[XmlElement("Building")]
		public Building[] Building { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class FishingLocationFeaturesCatalog
	{
		[XmlElement("FishingLocationFeature")]
		public FishingLocationFeature[] FishingLocationFeature { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class FishingLocationsCatalog
	{
		[XmlElement("FishingLocation")]
		public FishingLocation[] FishingLocation { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class FishingLocationRegionsCatalog
	{
		/// <summary>
		/// The item type is FishingLocationRegion1 while the element stays
		/// &lt;FishingLocationRegion&gt;; the element name, not the type name, decides what is
		/// read.
		/// </summary>
		[XmlElement("FishingLocationRegion")]
		public FishingLocationRegion1[] FishingLocationRegion { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class InventoryCatalog
	{
		/// <summary>
		/// A property without an attribute reads the child element named after the property, such
		/// as &lt;RodItems&gt;; a missing section leaves its property null.
		/// </summary>
		public InventoryCatalogRodItems RodItems { get; set; }
		public InventoryCatalogReelAndLineItems ReelAndLineItems { get; set; }
		public InventoryCatalogLureItems LureItems { get; set; }
		public InventoryCatalogBaitsItems BaitsItems { get; set; }
		public InventoryCatalogFishFoodItems FishFoodItems { get; set; }
		public InventoryCatalogFishFinderItems FishFinderItems { get; set; }
		public InventoryCatalogTransportItems TransportItems { get; set; }
		public InventoryCatalogClothItems ClothItems { get; set; }
		public InventoryCatalogFoodItems FoodItems { get; set; }
		public InventoryCatalogDrinkItems DrinkItems { get; set; }
		public InventoryCatalogSupportItems SupportItems { get; set; }
		/// <summary>
		/// The container element is &lt;TournamentInvitations&gt; while its items are
		/// &lt;TournamentInvitationItem&gt;, so the container name and the item name differ here.
		/// </summary>
		public InventoryCatalogTournamentInvitations TournamentInvitations { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class InventoryCatalogRodItems
	{
		[XmlElement("RodItem")]
		public RodItem[] RodItem { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class InventoryCatalogReelAndLineItems
	{
		[XmlElement("ReelAndLineItem")]
		public ReelAndLineItem[] ReelAndLineItem { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class InventoryCatalogLureItems
	{
		[XmlElement("LureItem")]
		public LureItem[] LureItem { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class InventoryCatalogBaitsItems
	{
		[XmlElement("BaitsItem")]
		public BaitsItem[] BaitsItem { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class InventoryCatalogFishFoodItems
	{
		[XmlElement("FishFoodItem")]
		public FishFoodItem[] FishFoodItem { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class InventoryCatalogFishFinderItems
	{
		[XmlElement("FishFinderItem")]
		public FishFinderItem[] FishFinderItem { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class InventoryCatalogTransportItems
	{
		[XmlElement("TransportItem")]
		public TransportItem[] TransportItem { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class InventoryCatalogClothItems
	{
		[XmlElement("ClothItem")]
		public ClothItem[] ClothItem { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class InventoryCatalogFoodItems
	{
		[XmlElement("FoodItem")]
		public FoodItem[] FoodItem { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class InventoryCatalogDrinkItems
	{
		[XmlElement("DrinkItem")]
		public DrinkItem[] DrinkItem { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class InventoryCatalogSupportItems
	{
		[XmlElement("SupportItem")]
		public SupportItem[] SupportItem { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class InventoryCatalogTournamentInvitations
	{
		[XmlElement("TournamentInvitationItem")]
		public TournamentInvitationItem[] TournamentInvitationItem { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class SponsorsCatalog
	{
		[XmlElement("Sponsor")]
		public Sponsor[] Sponsor { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class SpecialOffersCatalog
	{
		[XmlElement("SpecialOffer")]
		public SpecialOffer[] SpecialOffer { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class ClientTypesCatalog
	{
		[XmlElement("ClientType")]
		public ClientType[] ClientType { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class LootsCatalog
	{
		[XmlElement("Loot")]
		public Loot[] Loot { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class LootsCollectionsCatalog
	{
		[XmlElement("LootsCollection")]
		public LootsCollection[] LootsCollection { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class PlantSlotTypesCatalog
	{
		[XmlElement("PlantSlotType")]
		public PlantSlotType[] PlantSlotType { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class PlantsCatalog
	{
		[XmlElement("Plant")]
		public Plant[] Plant { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class PlayerSite
	{
		/// <summary>
		/// PlayerSite holds two different children rather than a list: &lt;Lakes&gt; with its
		/// repeated &lt;Lake&gt; items, and a single &lt;FieldMap&gt;.
		/// </summary>
		public PlayerSiteLakes Lakes { get; set; }
		public FieldMap FieldMap { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class PlayerSiteLakes
	{
		[XmlElement("Lake")]
		public Lake[] Lake { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class ConstantsCatalog
	{
		/// <summary>
		/// Constants are repeated &lt;Constant&gt; elements whose data lives in attributes rather
		/// than in child elements.
		/// </summary>
		[XmlElement("Constant")]
		public ConstantsCatalogConstant[] Constant { get; set; }
	}

	// <Constant id="X" value="5"/>; read as text or parsed as an int.
	[Serializable, XmlType(AnonymousType = true)]
	public class ConstantsCatalogConstant
	{
		/// <summary>
		/// The lower-case property names match the lower-case XML attributes id and value; renaming
		/// a property changes the attribute it reads.
		/// </summary>
		[XmlAttribute(DataType = "ID")]
		public string id { get; set; }
		/// <summary>
		/// value stays a string whatever it holds, and an absent attribute leaves it null.
		/// </summary>
		[XmlAttribute]
		public string value { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class GiftsCatalog
	{
		[XmlElement("Gift")]
		public Gift[] Gift { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class LotteryPrizesCatalog
	{
		[XmlElement("LotteryPrize")]
		public LotteryPrize[] LotteryPrize { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class PostTemplatesCatalog
	{
		/// <summary>
		/// The container is PostTemplatesCatalog but its items are &lt;ShareTemplate&gt; elements;
		/// XmlSerializer skips unknown elements, so a &lt;PostTemplate&gt; child would be ignored.
		/// </summary>
		[XmlElement("ShareTemplate")]
		public ShareTemplate[] ShareTemplate { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class RequestTemplatesCatalog
	{
		[XmlElement("RequestTemplate")]
		public RequestTemplate[] RequestTemplate { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class TournamentsCatalog
	{
		[XmlElement("Tournament")]
		public Tournament[] Tournament { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class QuestsCatalog
	{
		[XmlElement("Quest")]
		public Quest[] Quest { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class CatalogPurchaseProductsCatalog
	{
		[XmlElement("PurchaseProduct")]
		public PurchaseProduct[] PurchaseProduct { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class TutorialCatalog
	{
		/// <summary>
		/// Tutorial sections are repeated &lt;TutorialSection&gt; elements, kept in the array in
		/// file order.
		/// </summary>
		[XmlElement("TutorialSection")]
		public TutorialSection[] TutorialSection { get; set; }
	}
}
