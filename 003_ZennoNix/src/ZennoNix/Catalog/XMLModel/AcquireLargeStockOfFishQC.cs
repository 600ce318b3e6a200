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
	[GeneratedCode("xsd", "2.0.50727.3038")]
	[DebuggerStepThrough]
	[XmlRoot(IsNullable = false, Namespace = "")]
	public class AcquireLargeStockOfFishQC
	{
		private int completeForMoneyField;

		private bool completeForMoneyFieldSpecified;

		private string descriptionField;

		private int countField;

		private AcquireLargeStockOfFishQCFishSpeciesLink fishSpeciesLinkField;

		private string idField;

		public int CompleteForMoney
		{
			get
			{
				return completeForMoneyField;
			}
			set
			{
				completeForMoneyField = value;
			}
		}

		[XmlIgnore]
		public bool CompleteForMoneySpecified
		{
			get
			{
				return completeForMoneyFieldSpecified;
			}
			set
			{
				completeForMoneyFieldSpecified = value;
			}
		}

		public string Description
		{
			get
			{
				return descriptionField;
			}
			set
			{
				descriptionField = value;
			}
		}

		public int Count
		{
			get
			{
				return countField;
			}
			set
			{
				countField = value;
			}
		}

		public AcquireLargeStockOfFishQCFishSpeciesLink FishSpeciesLink
		{
			get
			{
				return fishSpeciesLinkField;
			}
			set
			{
				fishSpeciesLinkField = value;
			}
		}

		[XmlAttribute]
		public string id
		{
			get
			{
				return idField;
			}
			set
			{
				idField = value;
			}
		}

		public AcquireLargeStockOfFishQC()
		{
			idField = "BuyLargeStockOfFishQC";
		}
	}
}
