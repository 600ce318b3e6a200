using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace ZennoNix.Catalog.XMLModel
{
	[Serializable]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[XmlType(AnonymousType = true)]
	[GeneratedCode("xsd", "2.0.50727.3038")]
	public class TournamentRestrictedItems
	{
		[XmlElement("ItemLink")]
		public TournamentRestrictedItemsItemLink[] ItemLink { get; set; }

		public TournamentRestrictedItems()
		{
		}
	}
}
