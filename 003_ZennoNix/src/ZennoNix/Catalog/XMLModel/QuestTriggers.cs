/*
 * Maps quest trigger elements onto classes that XmlSerializer fills when a catalog is read. Each
 * trigger is a list of id links to other catalog entries, a single integer threshold, or a
 * SpecificQTType value. The link classes hold only the referenced id as text, never the target
 * object.
 */
using System;
using System.Xml.Serialization;

// The *QT elements of Quest.Triggers (SpecificQT and ClientTypeAppearQTClientTypeLink exist).
namespace ZennoNix.Catalog.XMLModel
{
	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class CompletedQuestQT
	{
		[XmlElement("QuestLink")]
		public CompletedQuestQTQuestLink[] QuestLink { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class CompletedQuestQTQuestLink { [XmlAttribute(DataType = "IDREF")] public string id { get; set; } }

	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class InventoryQT
	{
		[XmlElement("InventoryItemLink")]
		public InventoryQTInventoryItemLink[] InventoryItemLink { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class InventoryQTInventoryItemLink { [XmlAttribute(DataType = "IDREF")] public string id { get; set; } }

	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class LevelQT
	{
		/// <summary>
		/// Level and Count are plain child elements with no Specified flag, so a trigger that lacks
		/// the element reads as 0.
		/// </summary>
		public int Level { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class NeighboursCountQT
	{
		public int Count { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class ClientTypeAppearQT
	{
		[XmlElement("ClientTypeLink")]
		public ClientTypeAppearQTClientTypeLink[] ClientTypeLink { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public enum SpecificQTType
	{
		/// <summary>
		/// Each member name is the exact element text the serializer accepts. Text that matches no
		/// member makes deserialization throw, so renaming a member changes which XML can be read.
		/// </summary>
		LootCaught,
		FirstSponsorAppears,
		MonsterCaught,
		NeighbourWithRecordBuilding,
		SomethingBroken,
		TrophyCaught,
		WorldMapOpened,
		CountryMapOpened,
		SiteViewOpened,
		NeighborVisited
	}
}
