/*
 * Builds the runtime Quest from its XML model in two phases: the constructor only stores the model
 * and asserts its two picture references, while SetCrossReferences later converts each XML trigger
 * and condition into its runtime wrapper and builds the Reward. That second phase resolves links
 * through CatalogManager.Shared; for example, completed-quest triggers look up other quests by id.
 * So it can only run once the shared managers can answer those lookups. The conversion is an
 * ordered chain of type tests, and an unrecognized or disabled entry hits an assertion and leaves
 * its array slot null.
 */
using System;
using System.Linq;
using ZennoNix.Catalog.XMLModel;
using ZennoNix.Resources;
using IxleNor;


namespace ZennoNix.Catalog
{
	/// <summary>
	/// Simple value model object related to XML-part of Quest
	/// </summary>
	public class Quest
	{
		public Quest(XMLModel.Quest xmlModel)
		{
			XmlModel = xmlModel;

			// A null Path is accepted, but PanelPicture itself must be non-null because its Path
			// is read directly.
			Debug.Assert(XmlModel.PanelPicture.Path == null || !XmlModel.PanelPicture.Path.Contains("\\"), "Invalid image url");
			// Checks through ResourceManager that the panel picture resolves to a loadable
			// resource; the message appends the path to help find a bad entry.
			Debug.Assert(ResourceManager.Instance.CanLoadResource(XmlModel.PanelPicture), "Image not found by url (check registr)" + XmlModel.PanelPicture.Path);

			// The same two checks are repeated for the main picture.
			Debug.Assert(XmlModel.Picture.Path == null || !XmlModel.Picture.Path.Contains("\\"), "Invalid image url");
			Debug.Assert(ResourceManager.Instance.CanLoadResource(XmlModel.Picture), "Image not found by url (check registr)" + XmlModel.Picture.Path);
		}

		/// <summary>
		/// Must be called after construction and before ToString or any use of Triggers, Conditions
		/// or Reward, which all stay null until then. A second call rebuilds all three from the XML
		/// model.
		/// </summary>
		public void SetCrossReferences()
		{
			Debug.Assert(XmlModel.Triggers != null, "XmlModel.Triggers != null");
			// The array is typed object because the trigger wrappers share no common type. Each
			// slot matches the XML trigger at the same index.
			Triggers = new object[XmlModel.Triggers.Length];
			for (var i = 0; i < XmlModel.Triggers.Length; i++)
			{
				var trigger = XmlModel.Triggers[i];
				// The first matching is-test wins, so if one XML trigger type derives from
				// another, the derived type has to be tested earlier in this chain.
				if (trigger is XMLModel.CompletedQuestQT)
				{
					Triggers[i] = new CompletedQuestQT((XMLModel.CompletedQuestQT)trigger);
				}
				else if (trigger is XMLModel.InventoryQT)
				{
					Triggers[i] = new InventoryQT((XMLModel.InventoryQT)trigger);
				}
				else if (trigger is XMLModel.LevelQT)
				{
					// Level and neighbour-count triggers keep only their integer, not the XML
					// object.
					Triggers[i] = new LevelQT(((XMLModel.LevelQT)trigger).Level);
				}
				else if (trigger is XMLModel.NeighboursCountQT)
				{
					Triggers[i] = new NeighboursCountQT(((XMLModel.NeighboursCountQT) trigger).Count);
				}
				else if (trigger is XMLModel.ClientTypeAppearQT)
				{
					Triggers[i] = new ClientTypeAppearQT((XMLModel.ClientTypeAppearQT)trigger);
				}
				else if (trigger is SpecificQT)
				{
					// A SpecificQT is told apart only by its Type, and each known case builds a
					// wrapper with no arguments.
					switch (((SpecificQT) trigger).Type)
					{
						case SpecificQTType.LootCaught:
							Triggers[i] = new LootCaughtQT();
							break;
						case SpecificQTType.FirstSponsorAppears:
							Triggers[i] = new FirstSponsorAppearsQT();
							break;
						case SpecificQTType.MonsterCaught:
							Triggers[i] = new MonsterCaughtQT();
							break;
						case SpecificQTType.NeighbourWithRecordBuilding:
							// This subtype is turned off: the assertion fires and no wrapper is
							// stored, so the slot stays null.
							Debug.Assert(false, "NeighbourWithRecordBuilding quest trigger is disabled.");
							break;
						case SpecificQTType.SomethingBroken:
							Triggers[i] = new SomethingBrokenQT();
							break;
						case SpecificQTType.TrophyCaught:
							Triggers[i] = new TrophyCaughtQT();
							break;
						case SpecificQTType.WorldMapOpened:
							Triggers[i] = new WorldMapOpenedQT();
							break;
						case SpecificQTType.CountryMapOpened:
							Triggers[i] = new CountryMapOpenedQT();
							break;
						case SpecificQTType.SiteViewOpened:
							Triggers[i] = new SiteViewOpenedQT();
							break;
						case SpecificQTType.NeighborVisited:
							Triggers[i] = new NeighborVisitedQT();
							break;
						default:
							Debug.Assert(false, "Unexpected quest trigger  specific subtype: " + ((SpecificQT)trigger).Type);
							break;
					}
				}
				else
				{
					// Any other trigger type is reported with its runtime type name, and its slot
					// also stays null.
					Debug.Assert(false, "Unexpected quest trigger type: " + trigger.GetType());
				}
			}

			Debug.Assert(XmlModel.Conditions != null, "XmlModel.Conditions != null");
			// A quest must be a popup exactly when it has no conditions. A popup with zero
			// conditions passes, while a popup with one condition, or a non-popup with none, fails
			// the check.
			Debug.Assert((XmlModel.Conditions.Length == 0) == XmlModel.IsPopup, "Quest popup incorrect: " + XmlModel.Name);
			// Slots line up by index with the XML conditions; disabled or unknown ones stay null.
			Conditions = new IQuestCondition[XmlModel.Conditions.Length];
			for (var i = 0; i < XmlModel.Conditions.Length; i++)
			{
				var condition = XmlModel.Conditions[i];
				// The same first-match rule as for triggers applies. For example,
				// HasFishInInventoryQC is tested before HasInInventoryQC, which matters only if
				// one derives from the other.
				if (condition is XMLModel.AddFishToLakeQC)
				{
					Conditions[i] = new AddFishToLakeQC((XMLModel.AddFishToLakeQC)condition);
				}
				else if (condition is XMLModel.AskForHelpQC)
				{
					// AskForHelpQC is turned off, so it gets no wrapper and its slot stays null.
					Debug.Assert(false, "Disabled quest condition appeared: " + condition.GetType());
				}
				else if (condition is XMLModel.BuildBuildingQC)
				{
					Conditions[i] = new BuildBuildingQC((XMLModel.BuildBuildingQC)condition);
				}
				else if (condition is XMLModel.BuyInventoryQC)
				{
					Conditions[i] = new BuyInventoryQC((XMLModel.BuyInventoryQC)condition);
				}
				else if (condition is XMLModel.BuyLakeQC)
				{
					Conditions[i] = new BuyLakeQC((XMLModel.BuyLakeQC)condition);
				}
				else if (condition is XMLModel.AcquireLargeStockOfFishQC)
				{
					Conditions[i] = new AcquireLargeStockOfFishQC((XMLModel.AcquireLargeStockOfFishQC)condition);
				}
				else if (condition is XMLModel.CatchFishesQC)
				{
					Conditions[i] = new CatchFishesQC((XMLModel.CatchFishesQC)condition);
				}
				else if (condition is XMLModel.ClearPlantQC)
				{
					Conditions[i] = new ClearPlantQC((XMLModel.ClearPlantQC)condition);
				}
				else if (condition is XMLModel.CollectBaitsFromBuildingsQC)
				{
					Conditions[i] = new CollectBaitsFromBuildingsQC((XMLModel.CollectBaitsFromBuildingsQC)condition);
				}
				else if (condition is XMLModel.CollectFromBuildingsQC)
				{
					Conditions[i] = new CollectFromBuildingsQC((XMLModel.CollectFromBuildingsQC)condition);
				}
				else if (condition is XMLModel.CompleteFishSpeciesCollectionQC)
				{
					Conditions[i] = new CompleteFishSpeciesCollectionQC((XMLModel.CompleteFishSpeciesCollectionQC)condition);
				}
				else if (condition is XMLModel.CompleteLootsCollectionQC)
				{
					Conditions[i] = new CompleteLootsCollectionQC((XMLModel.CompleteLootsCollectionQC)condition);
				}
				else if (condition is XMLModel.FishSpeciesAmountQC)
				{
					Conditions[i] = new FishSpeciesAmountQC((XMLModel.FishSpeciesAmountQC)condition);
				}
				else if (condition is XMLModel.GetInvitationQC)
				{
					Conditions[i] = new GetInvitationQC((XMLModel.GetInvitationQC)condition);
				}
				else if (condition is XMLModel.GiveGiftsQC)
				{
					Conditions[i] = new GiveGiftsQC((XMLModel.GiveGiftsQC)condition);
				}
				else if (condition is XMLModel.HelpFriendInBuildingsQC)
				{
					Conditions[i] = new HelpFriendInBuildingsQC((XMLModel.HelpFriendInBuildingsQC)condition);
				}
				else if (condition is XMLModel.FishingFriendLakeQC)
				{
					Conditions[i] = new FishingFriendLakeQC((XMLModel.FishingFriendLakeQC)condition);
				}
				else if (condition is XMLModel.VisitFriendQC)
				{
					Conditions[i] = new VisitFriendQC((XMLModel.VisitFriendQC)condition);
				}
				else if (condition is XMLModel.JoinTournamentQC)
				{
					Conditions[i] = new JoinTournamentQC((XMLModel.JoinTournamentQC)condition);
				}
				else if (condition is XMLModel.RemoveFishFromLakeQC)
				{
					Conditions[i] = new RemoveFishFromLakeQC((XMLModel.RemoveFishFromLakeQC)condition);
				}
				else if (condition is XMLModel.RiseReputationQC)
				{
					Conditions[i] = new RiseReputationQC((XMLModel.RiseReputationQC)condition);
				}
				else if (condition is XMLModel.SellInventoryQC)
				{
					Conditions[i] = new SellInventoryQC((XMLModel.SellInventoryQC)condition);
				}
				else if (condition is XMLModel.SellLargeStockOfFishQC)
				{
					Conditions[i] = new SellLargeStockOfFishQC((XMLModel.SellLargeStockOfFishQC)condition);
				}
				else if (condition is XMLModel.ServeClientsQC)
				{
					Conditions[i] = new ServeClientsQC((XMLModel.ServeClientsQC)condition);
				}
				else if (condition is XMLModel.TravelToLocationQC)
				{
					Conditions[i] = new TravelToLocationQC((XMLModel.TravelToLocationQC)condition);
				}
				else if (condition is XMLModel.UpgradeBuildingQC)
				{
					Conditions[i] = new UpgradeBuildingQC((XMLModel.UpgradeBuildingQC)condition);
				}
				else if (condition is XMLModel.UseFishFoodQC)
				{
					Conditions[i] = new UseFishFoodQC((XMLModel.UseFishFoodQC)condition);
				}
				else if (condition is XMLModel.WinTournamentQC)
				{
					Conditions[i] = new WinTournamentQC((XMLModel.WinTournamentQC)condition);
				}
				else if (condition is XMLModel.HasSponsorQC)
				{
					Conditions[i] = new HasSponsorQC((XMLModel.HasSponsorQC)condition);
				}
				else if(condition is XMLModel.HasFishInInventoryQC)
				{
					Conditions[i] = new HasFishInInventoryQC((XMLModel.HasFishInInventoryQC)condition);
				}
				else if (condition is XMLModel.HasInInventoryQC)
				{
					Conditions[i] = new HasInInventoryQC((XMLModel.HasInInventoryQC)condition);
				}
				else if (condition is XMLModel.NoInInventoryQC)
				{
					Conditions[i] = new NoInInventoryQC((XMLModel.NoInInventoryQC)condition);
				}
				else if (condition is XMLModel.NoBuildingQC)
				{
					Conditions[i] = new NoBuildingQC((XMLModel.NoBuildingQC)condition);
				}
				else if (condition is XMLModel.CatchLootQC)
				{
					Conditions[i] = new CatchLootQC((XMLModel.CatchLootQC)condition);
				}
				else if (condition is XMLModel.ClearingFindingsQC)
				{
					Conditions[i] = new ClearingFindingsQC((XMLModel.ClearingFindingsQC)condition);
				}
				else if (condition is XMLModel.BuyFishSpeciesQC)
				{
					Conditions[i] = new BuyFishSpeciesQC((XMLModel.BuyFishSpeciesQC)condition);
				}
                else if (condition is XMLModel.EarnCoinsQC)
                {
                    Conditions[i] = new EarnCoinsQC((XMLModel.EarnCoinsQC)condition);
                }
                else if (condition is XMLModel.HasResourceQC)
                {
                    Conditions[i] = new HasResourceQC((XMLModel.HasResourceQC)condition);
                }
                else if (condition is XMLModel.HasBuildingQC)
                {
                    Conditions[i] = new HasBuildingQC((XMLModel.HasBuildingQC)condition);
                }
				else if (condition is SpecificQC)
				{
					// Unlike the specific triggers, each specific condition receives the whole
					// SpecificQC model.
					switch (((SpecificQC) condition).Type)
					{
						case SpecificQCType.FixItem:
							Conditions[i] = new FixItemQC((SpecificQC)condition);
							break;
						case SpecificQCType.HaveNewNeighbour:
							Conditions[i] = new HaveNewNeighbourQC((SpecificQC)condition);
							break;
						case SpecificQCType.HurryByAskingHelp:
							Conditions[i] = new HurryByAskingHelpQC((SpecificQC)condition);
							break;
						case SpecificQCType.WaitEnergyRestoring:
							Conditions[i] = new WaitEnergyRestoringQC((SpecificQC)condition);
							break;
						default:
							Debug.Assert(false, "Unexpected quest condition  specific subtype: " + ((SpecificQC)condition).Type);
							break;
					}
				}
				else
				{
					// An unknown condition type is reported with its runtime type name.
					Debug.Assert(false, "Unexpected quest condition type: " + condition.GetType());
				}
			}

			// Reward is built last, and its constructor also reads CatalogManager.Shared to
			// resolve fish species.
			Reward = new Reward(XmlModel.Reward);
		}

		public XMLModel.Quest XmlModel { get; private set; }

		public object[] Triggers { get; private set; }
		public IQuestCondition[] Conditions { get; private set; }
		public Reward Reward { get; private set; }

		public override string ToString()
		{
			// Starts with the id and the popup and control-point flags, then appends the lists
			// built by SetCrossReferences.
			var result = 
				XmlModel.id +
				"\n\tName: " + XmlModel.Name +
				"\n\tIsPopup: " + XmlModel.IsPopup +
				"\n\tIsControlPoint: " + XmlModel.IsControlPoint +
				"\n\tTriggers:";
			// Aggregate appends each trigger on its own tab-indented line. A null slot adds a line
			// with only the indent, because string concatenation treats null as empty.
			result = Triggers.Aggregate(result, (current, item) => current + "\n\t\t" + item);
			result += "\n\tConditions:";
			// Conditions are listed the same way, and the reward's own multi-line text follows.
			result = Conditions.Aggregate(result, (current, item) => current + "\n\t\t" + item);
			result += "\n\tReward:" + Reward;
			return result;
		}
	}
}
