/*
 * Creates a fish for a location in two steps. First a species is chosen from weights: the
 * location's base weight, plus the fish-finder bonus for the species shown in the finder, times
 * the bait multiplier, each active chum's multiplier and a rod-length fit. The result goes to
 * SelectFromDictionary to pick one. Then an instance is built with a gamma-distributed weight, a
 * strength derived from that weight, and a hard-roe flag. Above a level threshold, a placeholder
 * species with no model joins the draw, and picking it yields a CrapInstance.
 */
using System.Collections.Generic;
using ZennoNix.Catalog;
using Troschuetz.Random;
using UnityEngine;

namespace Minigame
{
    public static class FishGenerationLogic
    {
        /// <summary>
        /// Shared across calls; CalculateFishWeight overwrites its shape and scale before each
        /// sample.
        /// </summary>
        private static GammaDistribution m_distribution = new GammaDistribution();

        public static Catchable GenerateFishToCatch(FishingLocationWrapper location, ZennoNix.UserProfile.UPFishFinder fishFinder, FishSpecies specVisibleInFinder, BaitWrapper bait, FishFood[] workingChums, ZennoNix.UserProfile.UPRod rod, int playerLevel)
        {
            FishSpecies selectedSpec = SelectSpecie(location, fishFinder, specVisibleInFinder, bait, workingChums, rod, playerLevel);
            return GeneateFishInstance(selectedSpec, location, playerLevel);
        }

        private static Catchable GeneateFishInstance(FishSpecies selectedSpec, FishingLocationWrapper location, int playerLevel)
        {
            // A null model marks the placeholder species added in SelectSpecie.
            if (selectedSpec.XmlModel == null)
            {
                return new CrapInstance();
            }
            float weight = CalculateFishWeight(selectedSpec, playerLevel);
            float strenght = CalculateFishStrenght(weight, selectedSpec, location);
            bool hardRoe = CalculateHardRoe(weight, selectedSpec, playerLevel);

            return new FishInstance(selectedSpec, weight, strenght, hardRoe);
        }

        private static bool CalculateHardRoe(float weight, FishSpecies selectedSpec, int playerLevel)
        {
            // Below the level threshold, no hard roe is ever generated.
            if (playerLevel < CatchableGenerationConstants.DoNotGenerateHardRoeUntil)
                return false;
            // Only fish heavier than the gamma mean (shape × scale) can roll for hard roe; with
            // shape 2 and scale 1.5, only fish over 3 qualify.
            if(weight>selectedSpec.XmlModel.WeightDistribution.Shape*selectedSpec.XmlModel.WeightDistribution.Scale)
                return selectedSpec.XmlModel.HardRoeChance>UnityEngine.Random.value;
            return false;
        }

        private static float CalculateFishStrenght(float weight, FishSpecies selectedSpec, FishingLocationWrapper location)
        {
            // Strength is weight × species strength × a random factor between the min and max
            // coefficients; strong-fish locations multiply it further.
            float bonus = weight * selectedSpec.XmlModel.Strength * Random.Range(CatchableGenerationConstants.FishStrenghtMinCoef, CatchableGenerationConstants.FishStrenghtMaxCoef);
            if (location.IsStrongFish)
            {
                bonus *= CatchableGenerationConstants.StrongFishMult;
            }
            return bonus;
        }

        private static float CalculateFishWeight(FishSpecies selectedSpec, int playerLevel)
        {
            m_distribution.Alpha = selectedSpec.XmlModel.WeightDistribution.Shape;
            m_distribution.Theta = selectedSpec.XmlModel.WeightDistribution.Scale;
            float newFishWeight = (float)m_distribution.NextDouble();
            // The sample is clamped to the species' weight range.
            if (newFishWeight < selectedSpec.XmlModel.WeightDistribution.MinWeight)
                newFishWeight = selectedSpec.XmlModel.WeightDistribution.MinWeight;
            if (newFishWeight > selectedSpec.XmlModel.WeightDistribution.MaxWeight)
                newFishWeight = selectedSpec.XmlModel.WeightDistribution.MaxWeight;
            // The halving comes after the clamp, so a level-1 fish can weigh less than MinWeight.
            if (playerLevel == 1)
                newFishWeight /=2f;
            return newFishWeight;
        }

        private static FishSpecies SelectSpecie(FishingLocationWrapper location, ZennoNix.UserProfile.UPFishFinder fishFinder, FishSpecies specVisibleInFinder, BaitWrapper bait, FishFood[] workingChums, ZennoNix.UserProfile.UPRod rod, int playerLevel)
        {
            Dictionary<FishSpecies, float> calculatedProbabilityWeight = new Dictionary<FishSpecies, float>();
            foreach (KeyValuePair<FishSpecies, float> pair in location.SpecieProbabilityWeights)
            {
                float probWeight = pair.Value;
                // The finder bonus is added before the multipliers, so bait, chums and rod scale
                // it too.
                if (pair.Key.Equals(specVisibleInFinder) && fishFinder!=null)
                {
                    probWeight += fishFinder.ProbabilityBonus;
                }
                if (bait != null && bait.FishSpeciesProbabilityWeightsMult.ContainsKey(pair.Key))
                {
                    probWeight *= bait.FishSpeciesProbabilityWeightsMult[pair.Key];
                }
                else
                {
                    // A bait that doesn't list this species, or a missing bait, applies the
                    // default coefficient.
                    probWeight *= CatchableGenerationConstants.DefaultBaitWeightCoef;
                }
                if (workingChums != null)
                {
                    foreach (FishFood chum in workingChums)
                    {
                        // Every chum scales every species: its own multiplier if it lists the
                        // species, otherwise the default chum coefficient.
                        if (chum.AffectedFishSpecies.Multipliers.ContainsKey(pair.Key))
                        {
                            probWeight *= chum.AffectedFishSpecies.Multipliers[pair.Key];
                        }
                        else
                        {
                            probWeight *= CatchableGenerationConstants.DefaultChumWeightCoef;
                        }
                    }
                }
                probWeight*=CalculateRodCoef(pair.Key, location.SpecieProbabilityWeights.Keys,rod);
                calculatedProbabilityWeight[pair.Key] = probWeight;
            }
            // Strictly greater than the threshold, so the placeholder first appears one level
            // above it.
            if (playerLevel > CatchableGenerationConstants.DoNotGenerateCrapUntil)
            {
                FishSpecies crapSpec = new FishSpecies(null);
                calculatedProbabilityWeight.Add(crapSpec, CatchableGenerationConstants.CrapWeight);
            }
            return SelectFromDictionary<FishSpecies>.SelectRandomKey(calculatedProbabilityWeight);
        }

        /// <summary>
        /// Favours species whose mean-weight rank matches the rod's normalized length, with a bell
        /// curve exp(−s·(rank − length)²). With 5 species, index 2 gives rank 0.5; a rod at
        /// normalized length 0.5 gives factor 1, while one at 1.0 gives exp(−s·0.25). A null rod
        /// leaves the weight unchanged.
        /// </summary>
        private static float CalculateRodCoef(FishSpecies spec, Dictionary<FishSpecies, float>.KeyCollection species,ZennoNix.UserProfile.UPRod rod)
        {
            if (rod == null)
                return 1;
            //Sorting fish for this location by mean weight
            List<FishSpecies> sortedList = new List<FishSpecies>(species);
            sortedList.Sort(new SpecieWeightMeanComparator());
            float relWeight = 0;
            // A location with one species gives rank 1.
            if (sortedList.Count <= 1)
                relWeight = 1;
            else
                relWeight = (float)sortedList.IndexOf(spec) / (sortedList.Count-1);
            float rodLength = (rod.Length - CatchableGenerationConstants.MinRodLength) / (CatchableGenerationConstants.MaxRodLength - CatchableGenerationConstants.MinRodLength);
            float coef = CatchableGenerationConstants.RodCoefWeightSFactor;
            return Mathf.Exp(-coef * Mathf.Pow(relWeight - rodLength, 2));
        }
    }
}
