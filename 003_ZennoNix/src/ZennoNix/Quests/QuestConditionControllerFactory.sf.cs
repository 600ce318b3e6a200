/*
 * Turns a quest condition description into the controller that tracks it. It compares the
 * description's runtime type with each known description type in turn and constructs the matching
 * controller. Every controller gets the same two callbacks and the saved UPQuestConditionState.
 * Some kinds, such as the reputation, inventory, building, resource, sponsor and coin checks, also
 * receive the UPProfile. In the controllers shown, the constructor subscribes to a
 * GameEventsManager event, so the caller gets an object that is already listening. An unrecognised
 * description falls through to an assertion, and the method then yields null.
 */
using System;
using ZennoNix.Catalog;
using ZennoNix.UserProfile;
using ZennoNix.UserProfile.JSONModel;

namespace ZennoNix.Quests
{
  /// <summary>
  /// Holds a single static factory method and keeps no fields, so it can be called from anywhere
  /// without setup or shared state.
  /// </summary>
  public class QuestConditionControllerFactory
  {
    /// <summary>
    /// conditionDescription must not be null, because the first branch calls GetType on it and a
    /// null reference throws NullReferenceException there. Matching uses exact type equality, not
    /// is or as. A subclass of a listed description type therefore matches no branch and ends in
    /// the assertion. The two callbacks are passed through unchanged, so the caller decides what
    /// happens when a condition completes or its progress changes. userProfile is forwarded only by
    /// the branches that take it and is not passed to the rest.
    /// </summary>
    public static IQuestConditionController CreateQuestConditionController (Action<IQuestConditionController> conditionBecameReady, Action<IQuestConditionController> conditionUpdated, object conditionDescription, UPQuestConditionState state, UPProfile userProfile)
    {
      // Stays null unless a branch assigns it, which is how an unknown description type becomes a
      // null return.
      IQuestConditionController controller = null;
      // Branches are tested top to bottom, and each compares the full runtime type, so at most one
      // can match and their order does not change which controller is chosen. Supporting a new
      // condition type means adding one more else-if with its own cast and constructor call. Each
      // cast is safe only because the type check in the same branch has just matched it exactly.
      if (conditionDescription.GetType () == typeof(AddFishToLakeQC)) {
        controller = new AddFishToLakeQuestConditionController ((AddFishToLakeQC)conditionDescription, conditionBecameReady, conditionUpdated, state);
      } else if (conditionDescription.GetType () == typeof(AskForHelpQC)) {
        controller = new AskForHelpQuestConditionController ((AskForHelpQC)conditionDescription, conditionBecameReady, conditionUpdated, state);
      } else if (conditionDescription.GetType () == typeof(BuildBuildingQC)) {
        controller = new BuildBuildingQuestConditionController ((BuildBuildingQC)conditionDescription, conditionBecameReady, conditionUpdated, state);
      } else if (conditionDescription.GetType () == typeof(BuyInventoryQC)) {
        controller = new BuyInventoryQuestConditionController ((BuyInventoryQC)conditionDescription, conditionBecameReady, conditionUpdated, state);
      } else if (conditionDescription.GetType () == typeof(BuyLakeQC)) {
        controller = new BuyLakeQuestConditionController ((BuyLakeQC)conditionDescription, conditionBecameReady, conditionUpdated, state);
      } else if (conditionDescription.GetType () == typeof(AcquireLargeStockOfFishQC)) {
        // This is the first branch whose constructor also takes userProfile. The signatures
        // differ, so moving a condition kind between the profile-taking and plain forms means
        // editing its call here as well as its constructor.
        controller = new AcquireLargeStockOfFishQuestConditionController ((AcquireLargeStockOfFishQC)conditionDescription, conditionBecameReady, conditionUpdated, state, userProfile);
      } else if (conditionDescription.GetType () == typeof(CatchFishesQC)) {
        controller = new CatchFishesQuestConditionController ((CatchFishesQC)conditionDescription, conditionBecameReady, conditionUpdated, state);
      } else if (conditionDescription.GetType () == typeof(ClearPlantQC)) {
        controller = new ClearPlantQuestConditionController ((ClearPlantQC)conditionDescription, conditionBecameReady, conditionUpdated, state);
      } else if (conditionDescription.GetType () == typeof(CollectBaitsFromBuildingsQC)) {
        controller = new CollectBaitsFromBuildingsQuestConditionController ((CollectBaitsFromBuildingsQC)conditionDescription, conditionBecameReady, conditionUpdated, state);
      } else if (conditionDescription.GetType () == typeof(CollectFromBuildingsQC)) {
        controller = new CollectFromBuildingsQuestConditionController ((CollectFromBuildingsQC)conditionDescription, conditionBecameReady, conditionUpdated, state);
      } else if (conditionDescription.GetType () == typeof(CompleteFishSpeciesCollectionQC)) {
        // The Catalog. prefix resolves these controller classes explicitly in the ZennoNix.Catalog
        // namespace. The description types need no prefix because that namespace is already
        // imported.
        controller = new Catalog.CompleteFishSpeciesCollectionQuestConditionController ((CompleteFishSpeciesCollectionQC)conditionDescription, conditionBecameReady, conditionUpdated, state, userProfile);
      } else if (conditionDescription.GetType () == typeof(CompleteLootsCollectionQC)) {
        controller = new Catalog.CompleteLootsCollectionQuestConditionController ((CompleteLootsCollectionQC)conditionDescription, conditionBecameReady, conditionUpdated, state);
      } else if (conditionDescription.GetType () == typeof(FishingFriendLakeQC)) {
        controller = new Catalog.FishingFriendLakeQuestConditionController ((FishingFriendLakeQC)conditionDescription, conditionBecameReady, conditionUpdated, state);
      } else if (conditionDescription.GetType () == typeof(FishSpeciesAmountQC)) {
        controller = new Catalog.FishSpeciesAmountQuestConditionController ((FishSpeciesAmountQC)conditionDescription, conditionBecameReady, conditionUpdated, state, userProfile);
      } else if (conditionDescription.GetType () == typeof(FixItemQC)) {
        controller = new Catalog.FixItemQuestConditionController ((FixItemQC)conditionDescription, conditionBecameReady, conditionUpdated, state);
      } else if (conditionDescription.GetType () == typeof(GetInvitationQC)) {
        controller = new GetInvitationQuestConditionController ((GetInvitationQC)conditionDescription, conditionBecameReady, conditionUpdated, state);
      } else if (conditionDescription.GetType () == typeof(GiveGiftsQC)) {
        controller = new GiveGiftsQuestConditionController ((GiveGiftsQC)conditionDescription, conditionBecameReady, conditionUpdated, state);
      } else if (conditionDescription.GetType () == typeof(HaveNewNeighbourQC)) {
        controller = new HaveNewNeighbourQuestConditionController ((HaveNewNeighbourQC)conditionDescription, conditionBecameReady, conditionUpdated, state);
      } else if (conditionDescription.GetType () == typeof(HelpFriendInBuildingsQC)) {
        controller = new HelpFriendInBuildingsQuestConditionController ((HelpFriendInBuildingsQC)conditionDescription, conditionBecameReady, conditionUpdated, state);
      } else if (conditionDescription.GetType () == typeof(HurryByAskingHelpQC)) {
        controller = new HurryByAskingHelpQuestConditionController ((HurryByAskingHelpQC)conditionDescription, conditionBecameReady, conditionUpdated, state);
      } else if (conditionDescription.GetType () == typeof(JoinTournamentQC)) {
        controller = new JoinTournamentQuestConditionController ((JoinTournamentQC)conditionDescription, conditionBecameReady, conditionUpdated, state);
      } else if (conditionDescription.GetType () == typeof(RemoveFishFromLakeQC)) {
        controller = new RemoveFishFromLakeQuestConditionController ((RemoveFishFromLakeQC)conditionDescription, conditionBecameReady, conditionUpdated, state);
      } else if (conditionDescription.GetType () == typeof(RiseReputationQC)) {
        // The reputation controller reads userProfile.Reputation in its constructor as the
        // baseline that later rises are measured from. The profile passed here therefore decides
        // where its counting starts.
        controller = new RiseReputationQuestConditionController ((RiseReputationQC)conditionDescription, conditionBecameReady, conditionUpdated, state, userProfile);
      } else if (conditionDescription.GetType () == typeof(SellInventoryQC)) {
        controller = new SellInventoryQuestConditionController ((SellInventoryQC)conditionDescription, conditionBecameReady, conditionUpdated, state);
      } else if (conditionDescription.GetType () == typeof(SellLargeStockOfFishQC)) {
        controller = new SellLargeStockOfFishQuestConditionController ((SellLargeStockOfFishQC)conditionDescription, conditionBecameReady, conditionUpdated, state);
      } else if (conditionDescription.GetType () == typeof(ServeClientsQC)) {
        controller = new ServeClientsQuestConditionController ((ServeClientsQC)conditionDescription, conditionBecameReady, conditionUpdated, state);
      } else if (conditionDescription.GetType () == typeof(TravelToLocationQC)) {
        controller = new TravelToLocationQuestConditionController ((TravelToLocationQC)conditionDescription, conditionBecameReady, conditionUpdated, state);
      } else if (conditionDescription.GetType () == typeof(UpgradeBuildingQC)) {
        controller = new UpgradeBuildingQuestConditionController ((UpgradeBuildingQC)conditionDescription, conditionBecameReady, conditionUpdated, state);
      } else if (conditionDescription.GetType () == typeof(UseFishFoodQC)) {
        controller = new UseFishFoodQuestConditionController ((UseFishFoodQC)conditionDescription, conditionBecameReady, conditionUpdated, state);
      } else if (conditionDescription.GetType () == typeof(VisitFriendQC)) {
        controller = new VisitFriendQuestConditionController ((VisitFriendQC)conditionDescription, conditionBecameReady, conditionUpdated, state);
      } else if (conditionDescription.GetType () == typeof(WaitEnergyRestoringQC)) {
        controller = new WaitEnergyRestoringQuestConditionController ((WaitEnergyRestoringQC)conditionDescription, conditionBecameReady, conditionUpdated, state);
      } else if (conditionDescription.GetType () == typeof(WinTournamentQC)) {
        controller = new WinTournamentQuestConditionController ((WinTournamentQC)conditionDescription, conditionBecameReady, conditionUpdated, state);
      } else if (conditionDescription.GetType () == typeof(HasInInventoryQC)) {
        // The inventory, building and resource checks from here on all receive userProfile in
        // addition to the shared arguments.
        controller = new Catalog.HasInInventoryQuestConditionController ((HasInInventoryQC)conditionDescription, conditionBecameReady, conditionUpdated, state, userProfile);
      } else if (conditionDescription.GetType () == typeof(HasFishInInventoryQC)) {
        controller = new Catalog.HasFishInInventoryQuestConditionController ((HasFishInInventoryQC)conditionDescription, conditionBecameReady, conditionUpdated, state, userProfile);
      } else if (conditionDescription.GetType () == typeof(NoInInventoryQC)) {
        controller = new Catalog.NoInInventoryQuestConditionController ((NoInInventoryQC)conditionDescription, conditionBecameReady, conditionUpdated, state, userProfile);
      } else if (conditionDescription.GetType () == typeof(NoBuildingQC)) {
        controller = new Catalog.NoBuildingQuestConditionController ((NoBuildingQC)conditionDescription, conditionBecameReady, conditionUpdated, state, userProfile);
      } else if (conditionDescription.GetType () == typeof(HasBuildingQC)) {
        controller = new Catalog.HasBuildingQuestConditionController ((HasBuildingQC)conditionDescription, conditionBecameReady, conditionUpdated, state, userProfile);
      } else if (conditionDescription.GetType () == typeof(HasResourceQC)) {
        controller = new Catalog.HasResourceQuestConditionController ((HasResourceQC)conditionDescription, conditionBecameReady, conditionUpdated, state, userProfile);
      } else if (conditionDescription.GetType () == typeof(CatchLootQC)) {
        controller = new CatchLootQuestConditionController ((CatchLootQC)conditionDescription, conditionBecameReady, conditionUpdated, state);
      } else if (conditionDescription.GetType () == typeof(ClearingFindingsQC)) {
        controller = new ClearingFindingsQuestConditionController ((ClearingFindingsQC)conditionDescription, conditionBecameReady, conditionUpdated, state);
      } else if (conditionDescription.GetType () == typeof(BuyFishSpeciesQC)) {
        controller = new BuyFishSpeciesQuestConditionController ((BuyFishSpeciesQC)conditionDescription, conditionBecameReady, conditionUpdated, state);
      } else if (conditionDescription.GetType () == typeof(HasSponsorQC)) {
        controller = new HasSponsorQuestConditionController ((HasSponsorQC)conditionDescription, conditionBecameReady, conditionUpdated, state, userProfile);
      } else if (conditionDescription.GetType () == typeof(EarnCoinsQC)) {
        controller = new Catalog.EarnCoinsQuestConditionController ((EarnCoinsQC)conditionDescription, conditionBecameReady, conditionUpdated, state, userProfile);
      } else {
        // Reached for any description type not matched above, including subclasses of listed
        // types. The message carries the runtime type name so the missing branch can be found. If
        // the assertion does not stop execution, controller is still null, and that null is what
        // gets returned.
        IxleNor.Debug.Assert (false, "Unexpected Quest Condition Type " + conditionDescription.GetType ());
      }
      // Returns either the constructed controller or null, so callers that may meet unlisted
      // description types need to check for null.
      return controller;
    }
  }
}
