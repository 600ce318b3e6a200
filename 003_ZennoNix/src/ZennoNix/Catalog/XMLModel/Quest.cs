using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace ZennoNix.Catalog.XMLModel
{
	[Serializable]
	[XmlType(AnonymousType = true)]
	[GeneratedCode("xsd", "2.0.50727.3038")]
	[DebuggerStepThrough]
	[XmlRoot(IsNullable = false, Namespace = "")]
	[DesignerCategory("code")]
	public class Quest
	{
		private string nameField;

		private string descriptionField;

		private bool isPopupField;

		private bool isControlPointField;

		private object[] triggersField;

		private object[] conditionsField;

		private Asset pictureField;

		private Asset panelPictureField;

		private Reward rewardField;

		private string idField;

		public Quest()
		{
		}

		public string Name
		{
			get
			{
				return nameField;
			}
			set
			{
				nameField = value;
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

		public bool IsPopup
		{
			get
			{
				return isPopupField;
			}
			set
			{
				isPopupField = value;
			}
		}

		public bool IsControlPoint
		{
			get
			{
				return isControlPointField;
			}
			set
			{
				isControlPointField = value;
			}
		}

		[XmlArrayItem("SpecificQT", typeof(SpecificQT), IsNullable = false)]
		[XmlArrayItem("ClientTypeAppearQT", typeof(ClientTypeAppearQT), IsNullable = false)]
		[XmlArrayItem("CompletedQuestQT", typeof(CompletedQuestQT), IsNullable = false)]
		[XmlArrayItem("InventoryQT", typeof(InventoryQT), IsNullable = false)]
		[XmlArrayItem("LevelQT", typeof(LevelQT), IsNullable = false)]
		[XmlArrayItem("NeighboursCountQT", typeof(NeighboursCountQT), IsNullable = false)]
		public object[] Triggers
		{
			get
			{
				return triggersField;
			}
			set
			{
				triggersField = value;
			}
		}

		[XmlArrayItem("AcquireLargeStockOfFishQC", typeof(AcquireLargeStockOfFishQC), IsNullable = false)]
		[XmlArrayItem("AddFishToLakeQC", typeof(AddFishToLakeQC), IsNullable = false)]
		[XmlArrayItem("AskForHelpQC", typeof(AskForHelpQC), IsNullable = false)]
		[XmlArrayItem("BuildBuildingQC", typeof(BuildBuildingQC), IsNullable = false)]
		[XmlArrayItem("BuyFishSpeciesQC", typeof(BuyFishSpeciesQC), IsNullable = false)]
		[XmlArrayItem("BuyInventoryQC", typeof(BuyInventoryQC), IsNullable = false)]
		[XmlArrayItem("BuyLakeQC", typeof(BuyLakeQC), IsNullable = false)]
		[XmlArrayItem("CatchFishesQC", typeof(CatchFishesQC), IsNullable = false)]
		[XmlArrayItem("CatchLootQC", typeof(CatchLootQC), IsNullable = false)]
		[XmlArrayItem("ClearPlantQC", typeof(ClearPlantQC), IsNullable = false)]
		[XmlArrayItem("ClearingFindingsQC", typeof(ClearingFindingsQC), IsNullable = false)]
		[XmlArrayItem("CollectBaitsFromBuildingsQC", typeof(CollectBaitsFromBuildingsQC), IsNullable = false)]
		[XmlArrayItem("CollectFromBuildingsQC", typeof(CollectFromBuildingsQC), IsNullable = false)]
		[XmlArrayItem("CompleteFishSpeciesCollectionQC", typeof(CompleteFishSpeciesCollectionQC), IsNullable = false)]
		[XmlArrayItem("CompleteLootsCollectionQC", typeof(CompleteLootsCollectionQC), IsNullable = false)]
		[XmlArrayItem("EarnCoinsQC", typeof(EarnCoinsQC), IsNullable = false)]
		[XmlArrayItem("FishingFriendLakeQC", typeof(FishingFriendLakeQC), IsNullable = false)]
		[XmlArrayItem("FishSpeciesAmountQC", typeof(FishSpeciesAmountQC), IsNullable = false)]
		[XmlArrayItem("GetInvitationQC", typeof(GetInvitationQC), IsNullable = false)]
		[XmlArrayItem("GiveGiftsQC", typeof(GiveGiftsQC), IsNullable = false)]
		[XmlArrayItem("HasBuildingQC", typeof(HasBuildingQC), IsNullable = false)]
		[XmlArrayItem("HasFishInInventoryQC", typeof(HasFishInInventoryQC), IsNullable = false)]
		[XmlArrayItem("HasInInventoryQC", typeof(HasInInventoryQC), IsNullable = false)]
		[XmlArrayItem("HasResourceQC", typeof(HasResourceQC), IsNullable = false)]
		[XmlArrayItem("HasSponsorQC", typeof(HasSponsorQC), IsNullable = false)]
		[XmlArrayItem("HelpFriendInBuildingsQC", typeof(HelpFriendInBuildingsQC), IsNullable = false)]
		[XmlArrayItem("JoinTournamentQC", typeof(JoinTournamentQC), IsNullable = false)]
		[XmlArrayItem("NoBuildingQC", typeof(NoBuildingQC), IsNullable = false)]
		[XmlArrayItem("NoInInventoryQC", typeof(NoInInventoryQC), IsNullable = false)]
		[XmlArrayItem("RemoveFishFromLakeQC", typeof(RemoveFishFromLakeQC), IsNullable = false)]
		[XmlArrayItem("RiseReputationQC", typeof(RiseReputationQC), IsNullable = false)]
		[XmlArrayItem("SellInventoryQC", typeof(SellInventoryQC), IsNullable = false)]
		[XmlArrayItem("SellLargeStockOfFishQC", typeof(SellLargeStockOfFishQC), IsNullable = false)]
		[XmlArrayItem("ServeClientsQC", typeof(ServeClientsQC), IsNullable = false)]
		[XmlArrayItem("SpecificQC", typeof(SpecificQC), IsNullable = false)]
		[XmlArrayItem("TravelToLocationQC", typeof(TravelToLocationQC), IsNullable = false)]
		[XmlArrayItem("UpgradeBuildingQC", typeof(UpgradeBuildingQC), IsNullable = false)]
		[XmlArrayItem("UseFishFoodQC", typeof(UseFishFoodQC), IsNullable = false)]
		[XmlArrayItem("VisitFriendQC", typeof(VisitFriendQC), IsNullable = false)]
		[XmlArrayItem("WinTournamentQC", typeof(WinTournamentQC), IsNullable = false)]
		public object[] Conditions
		{
			get
			{
				return conditionsField;
			}
			set
			{
				conditionsField = value;
			}
		}

		public Asset Picture
		{
			get
			{
				return pictureField;
			}
			set
			{
				pictureField = value;
			}
		}

		public Asset PanelPicture
		{
			get
			{
				return panelPictureField;
			}
			set
			{
				panelPictureField = value;
			}
		}

		public Reward Reward
		{
			get
			{
				return rewardField;
			}
			set
			{
				rewardField = value;
			}
		}

		[XmlAttribute(DataType = "ID")]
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
	}
}
