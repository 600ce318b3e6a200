/*
 * Rolls loot for a location. When the finder shows loot and a finder is present, every loot
 * collection's weight gets the same finder bonus. A placeholder collection with no model is added
 * at NoLootWeight, and SelectFromDictionary picks a collection. The placeholder returns null,
 * which sends the caller on to fish generation; a real collection yields one of its loots chosen
 * uniformly.
 */
using System;
using System.Collections.Generic;
using ZennoNix.Catalog;
using Troschuetz.Random;
using UnityEngine;

namespace Minigame
{
    public class LootGenerationLogic
    {
        public LootGenerationLogic()
        { }

        public static LootInstance GenerateLootToCatch(FishingLocationWrapper location, ZennoNix.UserProfile.UPFishFinder fishFinder, bool isLootVisibleInFishFinder)
        {
            Dictionary<LootsCollection, float> probabilitiesDic = location.LootCollectionProbabilityWeights;
            Dictionary<LootsCollection, float> calculatedProbabilitiesDic = new Dictionary<LootsCollection, float>();

            float addBonus = 0;
            if (isLootVisibleInFishFinder && fishFinder!= null)
            {
                addBonus = fishFinder.ProbabilityBonus;
            }
            foreach (KeyValuePair<LootsCollection, float> pair in probabilitiesDic)
            {
                calculatedProbabilitiesDic[pair.Key] = pair.Value + addBonus;
            }

            // A new placeholder collection is created on each call, so it never collides with a
            // real key.
            calculatedProbabilitiesDic.Add(new LootsCollection(null), CatchableGenerationConstants.NoLootWeight);
            LootsCollection chosenLootCollection = SelectFromDictionary<LootsCollection>.SelectRandomKey(calculatedProbabilitiesDic);
            return SelectLootInstanceForCollection(chosenLootCollection);
        }

        private static LootInstance SelectLootInstanceForCollection(LootsCollection lootsCollection)
        {
            if (lootsCollection.XmlModel == null)
            {
                return null;
            }
            // Unity's integer Range excludes the upper bound, so every index in the loots array is
            // equally likely.
            int index = UnityEngine.Random.Range(0, lootsCollection.Loots.Length);
            Loot chosenLoot = lootsCollection.Loots[index];
            // Weight, aggressiveness and experience come from the collection, not the chosen loot;
            // strength is a fixed constant and experience is truncated to an int.
            return new LootInstance(chosenLoot,
                                    lootsCollection.XmlModel.Weight,
                                    lootsCollection.XmlModel.Aggressiveness,
                                    CatchableGenerationConstants.LootStrenght,
                                    (int)(lootsCollection.XmlModel.ExperienceValue));
        }
    }
}
