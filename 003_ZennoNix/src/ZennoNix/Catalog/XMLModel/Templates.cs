using System;
using System.Xml.Serialization;

// Post and request templates, tutorial sections.
namespace ZennoNix.Catalog.XMLModel
{
	// A wall post template (PostTemplatesCatalog); Image is a URL or path string.
	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class ShareTemplate
	{
		[XmlAttribute(DataType = "ID")]
		public string id { get; set; }
		public string Name { get; set; }
		public string Caption { get; set; }
		public string Description { get; set; }
		public string Link { get; set; }
		public string Image { get; set; }
	}

	// An app request (friend invite, gift) message template.
	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class RequestTemplate
	{
		[XmlAttribute(DataType = "ID")]
		public string id { get; set; }
		public string Message { get; set; }
	}

	// A tutorial step made of quests; sections are used in document order.
	[Serializable, XmlType(AnonymousType = true), XmlRoot(Namespace = "", IsNullable = false)]
	public class TutorialSection
	{
		public string Title { get; set; }
		public TutorialSectionQuests Quests { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class TutorialSectionQuests
	{
		[XmlElement("QuestLink")]
		public TutorialSectionQuestsQuestLink[] QuestLink { get; set; }
	}

	[Serializable, XmlType(AnonymousType = true)]
	public class TutorialSectionQuestsQuestLink { [XmlAttribute(DataType = "IDREF")] public string id { get; set; } }
}
