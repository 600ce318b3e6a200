/*
 * Wraps a raw fish population record around a catalog species and stores growth time, amount and
 * state as text in that record. Each getter parses the text on every read and each setter formats
 * it back. Apart from the resolved species, the raw record is the only store.
 */
using ZennoNix.Catalog.XMLModel;
using FishSpecies = ZennoNix.Catalog.FishSpecies;
using ZennoNix.UserProfile.JSONModel;
using System;
using ZennoNix.Catalog;

namespace ZennoNix.UserProfile
{
    public class UPFishPopulation
    {
        private FishSpecies m_fishSpecies;

        public UPFishPopulation(FishSpecies fishSpecies, DateTime growthTime, FishSpeciesAmount amount)
        {
            FishPopulationRaw = new JMFishPopulation { species = fishSpecies.XmlModel.id };
            m_fishSpecies = fishSpecies;
            GrowthTime = growthTime;
            Amount = amount;
            State = FP_STATE.Idle;
        }

        /// <summary>
        /// A loaded record keeps its stored fields as they are; only the species is looked up in
        /// the catalog.
        /// </summary>
        public UPFishPopulation(JMFishPopulation fishPopulationRaw)
        {
            FishPopulationRaw = fishPopulationRaw;
            SetSpecies(FishPopulationRaw.species);
        }

        public JMFishPopulation FishPopulationRaw { get; private set; }

        public FishSpecies Species
        {
            get { return m_fishSpecies; }
            set { SetSpecies(value); }
        }

        public DateTime GrowthTime
        {
            // Uses one fixed format and the invariant culture in both directions, so a value
            // written here reads back. Text in any other format makes ParseExact throw a
            // FormatException.
            get { return DateTime.ParseExact(FishPopulationRaw.growth_time, UPConstants.ISODateFormatter, System.Globalization.CultureInfo.InvariantCulture); }
            set { FishPopulationRaw.growth_time = value.ToString(UPConstants.ISODateFormatter, System.Globalization.CultureInfo.InvariantCulture); }
        }

        public FishSpeciesAmount Amount
        {
            // Stored as the enum member name, for example small becomes "small"; a name that is
            // not in FishSpeciesAmount makes Enum.Parse throw.
            get { return (FishSpeciesAmount) Enum.Parse(typeof (FishSpeciesAmount), FishPopulationRaw.amount); }
            set { FishPopulationRaw.amount = value.ToString(); }
        }

        public FP_STATE State
        {
            get { return (FP_STATE) Enum.Parse(typeof (FP_STATE), FishPopulationRaw.state); }
            set { FishPopulationRaw.state = value.ToString(); }
        }

        private void SetSpecies(string speciesId)
        {
            m_fishSpecies = CatalogManager.Shared.FishSpeciesManager.GetFishSpecies(speciesId);
            FishPopulationRaw.species = speciesId;
        }

        private void SetSpecies(FishSpecies species)
        {
            m_fishSpecies = species;
            FishPopulationRaw.species = species.XmlModel.id;
        }

        public override string ToString()
        {
            return string.Format("[UPFishPopulation: FishPopulationRaw={0}, Species={1}, GrowthTime={2}, Amount={3}, State={4}]", FishPopulationRaw, Species, GrowthTime, Amount, State);
        }

        /// <summary>
        /// Members are saved by name, so renaming one stops raw records that hold the old name from
        /// parsing.
        /// </summary>
        public enum FP_STATE
        {
            Idle,
            Breeding,
            Removing           
        }
    }
}
