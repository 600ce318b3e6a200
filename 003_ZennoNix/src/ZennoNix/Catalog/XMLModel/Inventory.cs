/*
 * Maps each item kind of the inventory catalog for XmlSerializer. All kinds share the same leading
 * members, and each adds its own stats as child elements named after its properties. Every
 * constructor sets AvailableInShop to true before the serializer fills properties, which gives
 * that flag a default of true that only an explicit element can change. Numeric stats have no such
 * default and read 0 when their elements are absent.
 */
using System;
using System.Xml.Serialization;

// InventoryCatalog items. Every kind has id, Title, Cost, UnlockConditions, AvailableInShop, Image.
namespace ZennoNix.Catalog.XMLModel
{
	// A fishing rod.
	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class RodItem
	{
		/// <summary>
		/// XmlSerializer calls this constructor first and then assigns only the elements present,
		/// so an item without &lt;AvailableInShop&gt; stays available, and only
		/// &lt;AvailableInShop&gt;false&lt;/AvailableInShop&gt; clears the flag.
		/// </summary>
		public RodItem()
		{
			AvailableInShop = true;
		}

		/// <summary>
		/// IDREF links such as InventoryLink in offers and InventoryItemLink in quests name ids of
		/// this kind.
		/// </summary>
		[XmlAttribute(DataType = "ID")]
		public string id { get; set; }
		public string Title { get; set; }
		public Cost Cost { get; set; }
		public UnlockConditions UnlockConditions { get; set; }
		public bool AvailableInShop { get; set; }
		public Asset Image { get; set; }
		public float Power { get; set; }
		public float Action { get; set; }
		/// <summary>
		/// Power, Action and Length are plain floats, with no unit or range check here.
		/// </summary>
		public float Length { get; set; }
	}

	// A reel with its line.
	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class ReelAndLineItem
	{
		public ReelAndLineItem()
		{
			AvailableInShop = true;
		}

		[XmlAttribute(DataType = "ID")]
		public string id { get; set; }
		public string Title { get; set; }
		public Cost Cost { get; set; }
		public UnlockConditions UnlockConditions { get; set; }
		public bool AvailableInShop { get; set; }
		public Asset Image { get; set; }
		public float LineStrength { get; set; }
		public float LineCapacity { get; set; }
		/// <summary>
		/// The three line stats are floats; an absent one reads 0.
		/// </summary>
		public float LineRetrieve { get; set; }
	}

	// A lure; SpeciesList weights the species it attracts.
	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class LureItem
	{
		public LureItem()
		{
			AvailableInShop = true;
		}

		[XmlAttribute(DataType = "ID")]
		public string id { get; set; }
		public string Title { get; set; }
		public Cost Cost { get; set; }
		public UnlockConditions UnlockConditions { get; set; }
		public bool AvailableInShop { get; set; }
		public Asset Image { get; set; }
		/// <summary>
		/// SpeciesList uses FishSpeciesMultipliers, the same type as BaitsItem.SpeciesList and
		/// FishFoodItem.AffectedFishSpecies.
		/// </summary>
		public FishSpeciesMultipliers SpeciesList { get; set; }
	}

	// A pack of Number baits.
	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class BaitsItem
	{
		public BaitsItem()
		{
			AvailableInShop = true;
		}

		[XmlAttribute(DataType = "ID")]
		public string id { get; set; }
		public string Title { get; set; }
		public Cost Cost { get; set; }
		public UnlockConditions UnlockConditions { get; set; }
		public bool AvailableInShop { get; set; }
		public Asset Image { get; set; }
		/// <summary>
		/// Number is an int element; a missing &lt;Number&gt; reads 0.
		/// </summary>
		public int Number { get; set; }
		public FishSpeciesMultipliers SpeciesList { get; set; }
	}

	// Chum; DurationTime is in minutes.
	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class FishFoodItem
	{
		/// <summary>
		/// DurationTime below is a float, so fractional values are accepted.
		/// </summary>
		public FishFoodItem()
		{
			AvailableInShop = true;
		}

		[XmlAttribute(DataType = "ID")]
		public string id { get; set; }
		public string Title { get; set; }
		public Cost Cost { get; set; }
		public UnlockConditions UnlockConditions { get; set; }
		public bool AvailableInShop { get; set; }
		public Asset Image { get; set; }
		public float DurationTime { get; set; }
		/// <summary>
		/// Here the species list is read from &lt;AffectedFishSpecies&gt;, not &lt;SpeciesList&gt;,
		/// although the type matches the lure and bait lists.
		/// </summary>
		public FishSpeciesMultipliers AffectedFishSpecies { get; set; }
	}

	// A fish finder with a number of charges.
	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class FishFinderItem
	{
		public FishFinderItem()
		{
			AvailableInShop = true;
		}

		[XmlAttribute(DataType = "ID")]
		public string id { get; set; }
		public string Title { get; set; }
		public Cost Cost { get; set; }
		public UnlockConditions UnlockConditions { get; set; }
		public bool AvailableInShop { get; set; }
		public Asset Image { get; set; }
		/// <summary>
		/// NumberOfUses is an int and ProbabilityBonus a float; both read 0 when their elements are
		/// absent.
		/// </summary>
		public int NumberOfUses { get; set; }
		public float ProbabilityBonus { get; set; }
	}

	// A means of transport.
	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class TransportItem
	{
		/// <summary>
		/// Same default as RodItem: available unless
		/// &lt;AvailableInShop&gt;false&lt;/AvailableInShop&gt; appears.
		/// </summary>
		public TransportItem()
		{
			AvailableInShop = true;
		}

		[XmlAttribute(DataType = "ID")]
		public string id { get; set; }
		public string Title { get; set; }
		public Cost Cost { get; set; }
		public UnlockConditions UnlockConditions { get; set; }
		public bool AvailableInShop { get; set; }
		/// <summary>
		/// Transport adds no stats beyond the shared members.
		/// </summary>
		public Asset Image { get; set; }
	}

	// Clothes raise the stamina maximum.
	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class ClothItem
	{
		public ClothItem()
		{
			AvailableInShop = true;
		}

		[XmlAttribute(DataType = "ID")]
		public string id { get; set; }
		public string Title { get; set; }
		public Cost Cost { get; set; }
		public UnlockConditions UnlockConditions { get; set; }
		public bool AvailableInShop { get; set; }
		public Asset Image { get; set; }
		/// <summary>
		/// A float bonus, unlike the int bonuses of food and drink.
		/// </summary>
		public float MaximumStaminaBonus { get; set; }
	}

	// Food restores energy.
	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class FoodItem
	{
		public FoodItem()
		{
			AvailableInShop = true;
		}

		[XmlAttribute(DataType = "ID")]
		public string id { get; set; }
		public string Title { get; set; }
		public Cost Cost { get; set; }
		public UnlockConditions UnlockConditions { get; set; }
		public bool AvailableInShop { get; set; }
		public Asset Image { get; set; }
		/// <summary>
		/// EnergyBonus is an int, so a decimal value such as 1.5 in the XML makes deserialization
		/// fail.
		/// </summary>
		public int EnergyBonus { get; set; }
	}

	// A drink restores stamina.
	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class DrinkItem
	{
		public DrinkItem()
		{
			AvailableInShop = true;
		}

		[XmlAttribute(DataType = "ID")]
		public string id { get; set; }
		public string Title { get; set; }
		public Cost Cost { get; set; }
		public UnlockConditions UnlockConditions { get; set; }
		public bool AvailableInShop { get; set; }
		public Asset Image { get; set; }
		/// <summary>
		/// StaminaBonus is likewise an int element.
		/// </summary>
		public int StaminaBonus { get; set; }
	}

	// A support item (1 means full efficiency).
	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class SupportItem
	{
		public SupportItem()
		{
			AvailableInShop = true;
		}

		[XmlAttribute(DataType = "ID")]
		public string id { get; set; }
		public string Title { get; set; }
		public Cost Cost { get; set; }
		public UnlockConditions UnlockConditions { get; set; }
		public bool AvailableInShop { get; set; }
		public Asset Image { get; set; }
		/// <summary>
		/// The element must be spelled &lt;Efficienty&gt;, because the property name is used as the
		/// element name; renaming the property alone would change the element it reads.
		/// </summary>
		public float Efficienty { get; set; }
	}

	// An invitation that can pay a tournament entry fee.
	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class TournamentInvitationItem
	{
		public TournamentInvitationItem()
		{
			AvailableInShop = true;
		}

		[XmlAttribute(DataType = "ID")]
		public string id { get; set; }
		public string Title { get; set; }
		public Cost Cost { get; set; }
		public UnlockConditions UnlockConditions { get; set; }
		public bool AvailableInShop { get; set; }
		/// <summary>
		/// Invitations add no stats beyond the shared members.
		/// </summary>
		public Asset Image { get; set; }
	}
}
