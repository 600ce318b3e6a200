/*
 * Holds the IDREF link classes used inside tournaments and the two enums XmlSerializer uses as
 * choice identifiers for entry fees and victory terms. Each link keeps the referenced ID as text
 * in its id attribute.
 */
using System;
using System.Xml.Serialization;

// The links and choice enums of Tournament (the Tournament classes themselves exist).
namespace ZennoNix.Catalog.XMLModel
{
	[Serializable, XmlType(AnonymousType = true)]
	public class TournamentFishingLocationLink { [XmlAttribute(DataType = "IDREF")] public string id { get; set; } }

	[Serializable, XmlType(AnonymousType = true)]
	public class TournamentRestrictedItemsItemLink { [XmlAttribute(DataType = "IDREF")] public string id { get; set; } }

	[Serializable, XmlType(AnonymousType = true)]
	public class TournamentEntryFeeInvitationItem
	{
		public TournamentEntryFeeInvitationItemInvitationLink InvitationLink { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class TournamentEntryFeeInvitationItemInvitationLink { [XmlAttribute(DataType = "IDREF")] public string id { get; set; } }

	[Serializable, XmlType(AnonymousType = true)]
	public class TournamentVictoryTermHighestFishSpeciesWeightFishSpeciesLink { [XmlAttribute(DataType = "IDREF")] public string id { get; set; } }

	[Serializable, XmlType(AnonymousType = true)]
	public class TournamentVictoryTermTotalFishSpeciesesWeightFishSpeciesLink { [XmlAttribute(DataType = "IDREF")] public string id { get; set; } }

	// Element names of the TournamentEntryFee choice.
	[Serializable, XmlType(IncludeInSchema = false)]
	public enum ItemChoiceType
	{
		/// <summary>
		/// Member names must equal the choice element names exactly, because XmlSerializer pairs
		/// them by name. Renaming or removing one stops that entry fee element from being read or
		/// written.
		/// </summary>
		Coins,
		InvitationItem,
		Money
	}

	// Element names of the TournamentVictoryTerm choice.
	[Serializable, XmlType(IncludeInSchema = false)]
	public enum ItemChoiceType1
	{
		/// <summary>
		/// The same rule holds here: each member must spell a victory term element name. An element
		/// whose name has no member cannot be mapped.
		/// </summary>
		HighestFishSpeciesWeight,
		HighestFishWeight,
		SpeciesNumber,
		TotalFishSpeciesesWeight,
		TotalFishesWeight
	}
}
