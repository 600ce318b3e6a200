using System;
using System.Xml.Serialization;

namespace ZennoNix.Catalog.XMLModel
{
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	public class CompleteAdvancedTournamentQC
	{
		
		private int completeForMoneyField;
		
		private bool completeForMoneyFieldSpecified;
		
		private string descriptionField;
		
		private int countField;
		
		private string idField;
		
		public CompleteAdvancedTournamentQC()
		{
			this.idField = "CompleteAdvancedTournamentQC";
		}
		
		public int CompleteForMoney
		{
			get
			{
				return this.completeForMoneyField;
			}
			set
			{
				this.completeForMoneyField = value;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool CompleteForMoneySpecified
		{
			get
			{
				return this.completeForMoneyFieldSpecified;
			}
			set
			{
				this.completeForMoneyFieldSpecified = value;
			}
		}
		
		public string Description
		{
			get
			{
				return this.descriptionField;
			}
			set
			{
				this.descriptionField = value;
			}
		}
		
		public int Count
		{
			get
			{
				return this.countField;
			}
			set
			{
				this.countField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string id
		{
			get
			{
				return this.idField;
			}
			set
			{
				this.idField = value;
			}
		}

	}
	
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	public class WinAdvancedTournamentQC
	{
		
		private int completeForMoneyField;
		
		private bool completeForMoneyFieldSpecified;
		
		private string descriptionField;
		
		private int countField;
		
		private string idField;
		
		public WinAdvancedTournamentQC()
		{
			this.idField = "WinAdvancedTournamentQC";
		}
		
		public int CompleteForMoney
		{
			get
			{
				return this.completeForMoneyField;
			}
			set
			{
				this.completeForMoneyField = value;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool CompleteForMoneySpecified
		{
			get
			{
				return this.completeForMoneyFieldSpecified;
			}
			set
			{
				this.completeForMoneyFieldSpecified = value;
			}
		}
		
		public string Description
		{
			get
			{
				return this.descriptionField;
			}
			set
			{
				this.descriptionField = value;
			}
		}
		
		public int Count
		{
			get
			{
				return this.countField;
			}
			set
			{
				this.countField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string id
		{
			get
			{
				return this.idField;
			}
			set
			{
				this.idField = value;
			}
		}
	}


}
