/*
 * Wraps one tournament from the XML catalog. In SetCrossReferences it turns the tournament's links
 * and XML choice elements into typed objects: its fishing location, unlock conditions, prizes,
 * restricted items, entry fee and victory term. The constructor only stores the model, and every
 * derived property stays null until SetCrossReferences runs. That call needs the managers reached
 * through CatalogManager.Shared to be built first, since the location, item, invitation and
 * species lookups go through them. ToString reads the derived properties, so calling it before
 * SetCrossReferences throws NullReferenceException.
 */
using System;
using System.Linq;
using ZennoNix.Catalog.XMLModel;
using IxleNor;

namespace ZennoNix.Catalog
{
    public class Tournament
    {
        public Tournament(XMLModel.Tournament xmlModel)
        {
            XmlModel = xmlModel;
        }

        public void SetCrossReferences()
        {
            FishingLocation = CatalogManager.Shared.FishingLocationsManager.GetFishingLocation(XmlModel.FishingLocationLink.id);

            UnlockConditions = new UnlockConditionVariants(XmlModel.UnlockConditions.UnlockCondition);

            Prizes =
                Array.ConvertAll(XmlModel.Rewards.Reward,
                    item => new Reward(item));

            // With no item links, RestrictedItems becomes an empty array rather than null, so
            // ToString and callers can always iterate it.
            if (XmlModel.RestrictedItems.ItemLink != null)
            {
                    RestrictedItems =
                Array.ConvertAll(XmlModel.RestrictedItems.ItemLink,
                    item => CatalogManager.Shared.InventoryManager.GetItem(item.id));

            }
            else
            {
                  RestrictedItems = new BaseInventoryItem[0];
            }

            Debug.Assert(XmlModel.EntryFee != null && XmlModel.EntryFee.Item != null, "XmlModel.EntryFee != null");

            // ItemElementName says which XML choice element filled Item, and Item is cast to
            // match: an int for coins or money, or an invitation element. Any other kind throws
            // ArgumentOutOfRangeException.
            switch (XmlModel.EntryFee.ItemElementName)
            {
                case ItemChoiceType.Coins:
                    // This cast needs Item to hold an int, or it throws InvalidCastException.
                    EntryFee = new EntryFeeCoins((int) XmlModel.EntryFee.Item);
                    break;
                case ItemChoiceType.Money:
                    EntryFee = new EntryFeeMoney((int) XmlModel.EntryFee.Item);
                    break;
                case ItemChoiceType.InvitationItem:
                    // Resolving the invitation here requires the inventory manager to exist.
                    EntryFee = new EntryFeeInvitation((TournamentEntryFeeInvitationItem) XmlModel.EntryFee.Item);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }


            // set victoryTerm
            Debug.Assert(XmlModel.VictoryTerm != null && XmlModel.VictoryTerm.Item != null, "XmlModel.VictoryTerm != null");

            // Same pattern as the entry fee. Two choices carry a species-and-weight element, one
            // carries an int, and two carry a float weight.
            switch (XmlModel.VictoryTerm.ItemElementName)
            {
                case ItemChoiceType1.HighestFishSpeciesWeight:
                    VictoryTerm = new HighestFishSpeciesWeight((TournamentVictoryTermHighestFishSpeciesWeight) XmlModel.VictoryTerm.Item);
                    break;
                case ItemChoiceType1.HighestFishWeight:
                    VictoryTerm = new HighestFishWeight((float) XmlModel.VictoryTerm.Item);
                    break;
                case ItemChoiceType1.SpeciesNumber:
                    // SpeciesNumber takes a float, so the int widens implicitly; a count of 5 is
                    // stored as 5.0.
                    VictoryTerm = new SpeciesNumber((int) XmlModel.VictoryTerm.Item);
                    break;
                case ItemChoiceType1.TotalFishSpeciesesWeight:
                    VictoryTerm = new TotalFishSpeciesesWeight((TournamentVictoryTermTotalFishSpeciesesWeight) XmlModel.VictoryTerm.Item);
                    break;
                case ItemChoiceType1.TotalFishesWeight:
                    VictoryTerm = new TotalFishesWeight((float) XmlModel.VictoryTerm.Item);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }


        public XMLModel.Tournament XmlModel { get; private set; }

        public FishingLocation FishingLocation { get; private set; }
        public UnlockConditionVariants UnlockConditions { get; private set; }
        public Reward[] Prizes { get; private set; }
        public BaseInventoryItem[] RestrictedItems { get; private set; }

        /// <summary>
        /// Typed as object. It holds an EntryFeeCoins, EntryFeeMoney or EntryFeeInvitation, so
        /// callers must type-test it.
        /// </summary>
        public object EntryFee { get; private set; }
        /// <summary>
        /// Holds one of the five victory term classes set in SetCrossReferences, or null before
        /// that runs.
        /// </summary>
        public object VictoryTerm { get; private set; }

        public bool IsAdvanced
        {
            // Any TimePeriod above zero marks the tournament advanced; for example, 3 gives true,
            // while 0 or a negative value gives false.
            get { return XmlModel.TimePeriod > 0; }
        }

        public override string ToString()
        {
            // EntryFee, VictoryTerm and UnlockConditions print through their own ToString
            // overrides.
            string result = XmlModel.id
                            + "\n\tName: " + XmlModel.Name
                            + "\n\tFishingLocation: " + FishingLocation.XmlModel.Name
                            + "\n\tTimePeriod: " + XmlModel.TimePeriod
                            + "\n\tDuration: " + XmlModel.Duration
                            + "\n\tIsAdvanced: " + IsAdvanced
                            + "\n\tEntryFee: " + EntryFee
                            + "\n\tPlayersNumber: " + XmlModel.PlayersNumber
                            + "\n\tDifficulty: " + XmlModel.Difficulty
                            + "\n\tVictoryTerm: " + VictoryTerm
                            + "\n\tUnlockConditions: " + UnlockConditions;

            result += "\n\tPrizes:";
            // Adds one indented line per prize.
            result = Prizes.Aggregate(result, (current, item) => current + ("\n\t\t" + item));

            result += "\n\tRestrictedItems:";
            // Restricted items print by Title, so an empty array adds only the heading.
            result = RestrictedItems.Aggregate(result, (current, item) => current + ("\n\t\t" + item.Title));

            return result;
        }
    }
}
