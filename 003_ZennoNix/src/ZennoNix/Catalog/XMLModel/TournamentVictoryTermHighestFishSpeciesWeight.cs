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
	public class TournamentVictoryTermHighestFishSpeciesWeight
	{
		public TournamentVictoryTermHighestFishSpeciesWeightFishSpeciesLink FishSpeciesLink { get; set; }

		public float Weight { get; set; }

		public TournamentVictoryTermHighestFishSpeciesWeight()
		{
		}
	}
}
