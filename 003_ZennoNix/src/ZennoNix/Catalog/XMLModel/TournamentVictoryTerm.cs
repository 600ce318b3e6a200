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
	public class TournamentVictoryTerm
	{
		[XmlChoiceIdentifier("ItemElementName")]
		[XmlElement("SpeciesNumber", typeof(int))]
		[XmlElement("TotalFishesWeight", typeof(float))]
		[XmlElement("TotalFishSpeciesesWeight", typeof(TournamentVictoryTermTotalFishSpeciesesWeight))]
		[XmlElement("HighestFishWeight", typeof(float))]
		[XmlElement("HighestFishSpeciesWeight", typeof(TournamentVictoryTermHighestFishSpeciesWeight))]
		public object Item { get; set; }

		[XmlIgnore]
		public ItemChoiceType1 ItemElementName { get; set; }

		public TournamentVictoryTerm()
		{
		}
	}
}
