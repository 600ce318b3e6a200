/*
 * Defines five victory-term types, which Tournament.SetCrossReferences chooses from the XML choice
 * element. Two of them hold a fish species plus a weight and look the species up by id in their
 * constructors through CatalogManager.Shared, so the fish species manager must exist first. The
 * other three just hold one number. Each overrides ToString with a label.
 */
using ZennoNix.Catalog.XMLModel;

namespace ZennoNix.Catalog
{
    public class HighestFishSpeciesWeight
    {
        public HighestFishSpeciesWeight(TournamentVictoryTermHighestFishSpeciesWeight term)
        {
            Weight = term.Weight;
            // The lookup runs at construction, so the species must already be in the fish species
            // manager.
            FishSpecies = CatalogManager.Shared.FishSpeciesManager.GetFishSpecies(term.FishSpeciesLink.id);
        }

        public FishSpecies FishSpecies { get; private set; }
        public float Weight { get; private set; }


        public override string ToString()
        {
            // Prints the species through its own ToString, then a slash and the weight.
            return "HighestFishSpeciesWeight: " + FishSpecies + "/" + Weight;
        }
    }


    public class HighestFishWeight
    {
        public HighestFishWeight(float weight)
        {
            Weight = weight;
        }

        public float Weight { get; private set; }


        public override string ToString()
        {
            return "HighestFishWeight: " + Weight;
        }
    }


    public class SpeciesNumber
    {
        /// <summary>
        /// Takes a float even though Tournament passes an int, which converts implicitly; Number
        /// stays a float.
        /// </summary>
        public SpeciesNumber(float number)
        {
            Number = number;
        }

        public float Number { get; private set; }


        public override string ToString()
        {
            return "SpeciesNumber: " + Number;
        }
    }



    public class TotalFishSpeciesesWeight
    {
        public TotalFishSpeciesesWeight(TournamentVictoryTermTotalFishSpeciesesWeight term)
        {
            Weight = term.Weight;
            // Resolved at construction, as in HighestFishSpeciesWeight.
            FishSpecies = CatalogManager.Shared.FishSpeciesManager.GetFishSpecies(term.FishSpeciesLink.id);
        }

        public FishSpecies FishSpecies { get; private set; }
        public float Weight { get; private set; }


        public override string ToString()
        {
            // Prints as "TotalFishSpeciesesWeight: " plus the species' own text, a slash and the
            // weight.
            return "TotalFishSpeciesesWeight: " + FishSpecies + "/" + Weight;
        }
    }


    public class TotalFishesWeight
    {
        public TotalFishesWeight(float weight)
        {
            Weight = weight;
        }

        public float Weight { get; private set; }


        public override string ToString()
        {
            return "TotalFishesWeight: " + Weight;
        }
    }
}
