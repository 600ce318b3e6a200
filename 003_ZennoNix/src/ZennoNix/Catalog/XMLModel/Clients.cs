/*
 * Maps client types, single loots, loot collections and sponsors from the catalog XML for
 * XmlSerializer. Each item carries an ID-typed id, and loot collections point to loots through
 * IDREF-typed LootLink entries.
 */
using System;
using System.Xml.Serialization;

// Client types, loots and loot collections, sponsors.
namespace ZennoNix.Catalog.XMLModel
{
	// A kind of client of the player site; Reward is paid on serving, PossibleEvents are extra rewards.
	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class ClientType
	{
		/// <summary>
		/// DataType ID types the attribute as xs:ID; the class stores only the string and does no
		/// uniqueness check.
		/// </summary>
		[XmlAttribute(DataType = "ID")]
		public string id { get; set; }
		public string Title { get; set; }
		public Asset Image { get; set; }
		public Asset AttractionLevelPicture { get; set; }
		/// <summary>
		/// These float elements have no Specified flag, so an absent element and an explicit 0 read
		/// the same.
		/// </summary>
		public float MinimumAttraction { get; set; }
		public float NumberCoefficient { get; set; }
		public float EventChance { get; set; }
		public Reward Reward { get; set; }
		/// <summary>
		/// &lt;PossibleEvents&gt; wraps repeated &lt;Reward&gt; children; a missing wrapper leaves
		/// PossibleEvents null.
		/// </summary>
		public ClientTypePossibleEvents PossibleEvents { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class ClientTypePossibleEvents
	{
		[XmlElement("Reward")]
		public Reward[] Reward { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class Loot
	{
		[XmlAttribute(DataType = "ID")]
		public string id { get; set; }
		public string Title { get; set; }
		public Asset Image { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class LootsCollection
	{
		[XmlAttribute(DataType = "ID")]
		public string id { get; set; }
		public string Title { get; set; }
		public float Aggressiveness { get; set; }
		public float ExperienceValue { get; set; }
		public float Weight { get; set; }
		public Reward Reward { get; set; }
		public LootsCollectionLoots Loots { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class LootsCollectionLoots
	{
		/// <summary>
		/// Each &lt;LootLink id="..."&gt; names a Loot's id; the links keep document order, and the
		/// class holds ids, not Loot objects.
		/// </summary>
		[XmlElement("LootLink")]
		public LootsCollectionLootsLootLink[] LootLink { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class LootsCollectionLootsLootLink { [XmlAttribute(DataType = "IDREF")] public string id { get; set; } }

	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class Sponsor
	{
		[XmlAttribute(DataType = "ID")]
		public string id { get; set; }
		public string Name { get; set; }
		public Asset Picture { get; set; }
		public Asset PanelPicture { get; set; }
		/// <summary>
		/// An int element; an absent &lt;ReputationNeeded&gt; reads 0.
		/// </summary>
		public int ReputationNeeded { get; set; }
	}
}
