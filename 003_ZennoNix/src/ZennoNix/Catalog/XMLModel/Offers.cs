/*
 * Maps special offers, gifts, lottery prizes and in-app purchase products from the catalog XML for
 * XmlSerializer. Offers and gifts refer to other catalog entries only through IDREF-typed link
 * elements holding ids, and each purchase product keeps a separate store product id per platform.
 */
using System;
using System.Xml.Serialization;

// Special offers, gifts, lottery prizes, in-app purchase products.
namespace ZennoNix.Catalog.XMLModel
{
	// A discounted pack. Pack and its three lists are required (they may be empty).
	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class SpecialOffer
	{
		[XmlAttribute(DataType = "ID")]
		public string id { get; set; }
		/// <summary>
		/// Discount and Duration are int elements with no Specified flags, so an absent one reads
		/// 0.
		/// </summary>
		public int Discount { get; set; }
		public int Duration { get; set; }
		public SpecialOfferPack Pack { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class SpecialOfferPack
	{
		/// <summary>
		/// Each list is its own wrapper element holding repeated link children, for example
		/// &lt;Buildings&gt;&lt;BuildingLink id="..."/&gt;&lt;/Buildings&gt;.
		/// </summary>
		public SpecialOfferPackBuildings Buildings { get; set; }
		public SpecialOfferPackFishSpeciesList FishSpeciesList { get; set; }
		public SpecialOfferPackInventories Inventories { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class SpecialOfferPackBuildings
	{
		[XmlElement("BuildingLink")]
		public SpecialOfferPackBuildingsBuildingLink[] BuildingLink { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class SpecialOfferPackBuildingsBuildingLink { [XmlAttribute(DataType = "IDREF")] public string id { get; set; } }

	[Serializable, XmlType(AnonymousType = true)]
	public class SpecialOfferPackFishSpeciesList
	{
		[XmlElement("FishSpeciesLink")]
		public SpecialOfferPackFishSpeciesListFishSpeciesLink[] FishSpeciesLink { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class SpecialOfferPackFishSpeciesListFishSpeciesLink { [XmlAttribute(DataType = "IDREF")] public string id { get; set; } }

	[Serializable, XmlType(AnonymousType = true)]
	public class SpecialOfferPackInventories
	{
		/// <summary>
		/// The IDREF type does not restrict which element's id is named, so these links can point
		/// at items of any inventory kind.
		/// </summary>
		[XmlElement("InventoryLink")]
		public SpecialOfferPackInventoriesInventoryLink[] InventoryLink { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class SpecialOfferPackInventoriesInventoryLink { [XmlAttribute(DataType = "IDREF")] public string id { get; set; } }

	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class Gift
	{
		[XmlAttribute(DataType = "ID")]
		public string id { get; set; }
		public string Title { get; set; }
		public int Coins { get; set; }
		public GiftItems Items { get; set; }
		/// <summary>
		/// Gift unlock conditions use the same UnlockConditions type as inventory items.
		/// </summary>
		public UnlockConditions UnlockConditions { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class GiftItems
	{
		/// <summary>
		/// &lt;Items&gt; holds repeated &lt;ItemLink&gt; children, each carrying one id.
		/// </summary>
		[XmlElement("ItemLink")]
		public GiftItemsItemLink[] ItemLink { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class GiftItemsItemLink { [XmlAttribute(DataType = "IDREF")] public string id { get; set; } }

	// The prize of the daily lottery for a day of the streak (one prize per day).
	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class LotteryPrize
	{
		/// <summary>
		/// With no id attribute, a prize is told apart only by DaysInRow.
		/// </summary>
		public int DaysInRow { get; set; }
		public Reward Reward { get; set; }
	}

	// An in-app purchase; Reward holds the money it buys.
	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class PurchaseProduct
	{
		/// <summary>
		/// Store ids sit one level down, as
		/// &lt;AppleId&gt;&lt;ProductId&gt;...&lt;/ProductId&gt;&lt;/AppleId&gt;, and likewise
		/// under &lt;AndroidId&gt;.
		/// </summary>
		public PurchaseProductAppleId AppleId { get; set; }
		public PurchaseProductAndroidId AndroidId { get; set; }
		/// <summary>
		/// There is no constructor default here, so a missing &lt;Enabled&gt; reads false, unlike
		/// AvailableInShop on inventory items.
		/// </summary>
		public bool Enabled { get; set; }
		public Asset Image { get; set; }
		public Reward Reward { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class PurchaseProductAppleId
	{
		public string ProductId { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class PurchaseProductAndroidId
	{
		public string ProductId { get; set; }
	}
}
