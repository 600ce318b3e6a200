using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace ZennoNix.Catalog.XMLModel
{
	[Serializable]
	[XmlType(AnonymousType = true)]
	[DesignerCategory("code")]
	[DebuggerStepThrough]
	[GeneratedCode("xsd", "2.0.50727.3038")]
	public class AddFishToLakeQCFishSpeciesLink
	{
		[XmlAttribute(DataType = "IDREF")]
		public string id { get; set; }

		public AddFishToLakeQCFishSpeciesLink()
		{
		}
	}
}
