/*
 * Read-only copy of three fish-breeding permission flags (store, breed and remove), taken from the
 * building's XML model when constructed.
 */
using System;
using ZennoNix.Catalog.XMLModel;

namespace ZennoNix.Catalog
{
    public class FishBreedingUnlock
    {
        public FishBreedingUnlock(BuildingFishBreedingUnlock xmlModel)
        {
            AllowToStore     = xmlModel.AllowToStore;
            AllowToBreed     = xmlModel.AllowToBreed;
            AllowToRemove    = xmlModel.AllowToRemove;
        }

        public Boolean AllowToStore { get; private set; }

        public Boolean AllowToBreed { get; private set; }

        public Boolean AllowToRemove { get; private set; }

        public override string ToString()
        {

            // Example output: "AllowToStore: True/AllowToBreed: False/AllowToRemove: True".
            return "AllowToStore: " + AllowToStore + "/AllowToBreed: " + AllowToBreed + "/AllowToRemove: " + AllowToRemove;
        }
    }
}
