using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace ZennoNix.Catalog.XMLModel
{
	[Serializable]
	[XmlType(AnonymousType = true)]
	[DebuggerStepThrough]
	[GeneratedCode("xsd", "2.0.50727.3038")]
	[DesignerCategory("code")]
	public class TournamentEntryFee
	{
		[XmlChoiceIdentifier("ItemElementName")]
		[XmlElement("Money", typeof(int))]
		[XmlElement("InvitationItem", typeof(TournamentEntryFeeInvitationItem))]
		[XmlElement("Coins", typeof(int))]
		public object Item { get; set; }

		[XmlIgnore]
		public ItemChoiceType ItemElementName { get; set; }

		public TournamentEntryFee()
		{
		}
	}
}
