/*
 * Links a fish food catalog entry to an activation time. The time is kept in a raw record whose
 * time field is read and written through a UPCachedDateTime. Both public constructors chain to the
 * protected one first, so that wrapper exists before ActivationTime is used.
 */
namespace ZennoNix.UserProfile
{
    using System;
    using Catalog;
    using JSONModel;

    public class UPWorkingFishFood
    {
        private readonly UPCachedDateTime m_cachedActivationTime;

        protected UPWorkingFishFood()
        {
            // The lambdas read WorkingFishFoodRaw when they are called, not now, so it may still
            // be null at this point.
            m_cachedActivationTime = new UPCachedDateTime(
                () => WorkingFishFoodRaw.time,
                x => WorkingFishFoodRaw.time = x,
                "WorkingFishFoodRaw.time"
            );
        }

        public UPWorkingFishFood(JMWorkingFishFood workingFishFoodRaw) : this()
        {
            WorkingFishFoodRaw = workingFishFoodRaw;
            FishFood = CatalogManager.Shared.InventoryManager.GetFishFood(WorkingFishFoodRaw.id);
        }

        public UPWorkingFishFood(FishFood fishFood, DateTime time) : this()
        {
            WorkingFishFoodRaw = new JMWorkingFishFood
            {
                id = fishFood.XmlModel.id
            };
            FishFood = fishFood;
            // This must come after WorkingFishFoodRaw is assigned, because the setter writes into
            // that record.
            ActivationTime = time;
        }

        public JMWorkingFishFood WorkingFishFoodRaw { get; private set; }

        public FishFood FishFood { get; private set; }

        public DateTime ActivationTime
        {
            get { return m_cachedActivationTime.Value; }
            set { m_cachedActivationTime.Value = value; }
        }
    }
}
