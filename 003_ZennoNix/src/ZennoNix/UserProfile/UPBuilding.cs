/*
 * Wraps a raw building record with its catalog type and slot, plus optional timed properties for
 * coin income and bait generation. The type and slot setters write both the resolved object and
 * its id or index into the raw record, which keeps the two in step. A new building stamps each
 * property with the given time, while a loaded one only wraps the properties already in the raw
 * data. The property wrappers keep their last time in raw form through UPCachedDateTime.
 */
using System;
using ZennoNix.Catalog;
using ZennoNix.UserProfile.JSONModel;

namespace ZennoNix.UserProfile
{
    public class UPBaitGenerationProperty
    {
        public UPBaitGenerationProperty(JMBaitGenerationProperty propertyRaw)
        {
            m_propertyRaw = propertyRaw;
            // The getter, setter and field name let UPCachedDateTime read and write
            // m_propertyRaw.last, so LastTime goes only through the cache.
            m_cachedLastTime = new UPCachedDateTime(() => m_propertyRaw.last, x => m_propertyRaw.last = x, "m_propertyRaw.last");
        }

        private readonly JMBaitGenerationProperty m_propertyRaw;
        private UPCachedDateTime m_cachedLastTime;

        public DateTime LastTime { get { return m_cachedLastTime.Value; } set { m_cachedLastTime.Value = value; } }
    }

    public class UPCoinsIncomeProperty
	{
		public UPCoinsIncomeProperty(JMCoinsIncomeProperty propertyRaw)
		{
			m_propertyRaw = propertyRaw;
            m_cachedLastTime = new UPCachedDateTime(() => m_propertyRaw.last, x => m_propertyRaw.last = x, "m_propertyRaw.last");
        }

		private readonly JMCoinsIncomeProperty m_propertyRaw;
        private UPCachedDateTime m_cachedLastTime;

        public DateTime LastTime{ get { return m_cachedLastTime.Value; } set { m_cachedLastTime.Value = value; } }
	}

	public class UPBuilding
	{
		/// <summary>
		/// Builds a fresh raw record from the type id and slot index; m_baseMap is not set on this
		/// path.
		/// </summary>
		public UPBuilding(Building type, BuildingSlot slot, DateTime currentTime)
		{
           
            m_buildingRaw = new JMBuilding {type = type.XmlModel.id, slot = slot.XmlModel.Index};
			m_type = type;
			m_slot = slot;

            // Type reads m_type, so m_type must be assigned above before its abilities are
            // scanned. A type with both abilities gets both properties.
            foreach(var ability in Type.Abilities)
            {
                if(ability is CoinsIncome)
                {
                    m_buildingRaw.coins_income = new JMCoinsIncomeProperty();
                    CoinsIncomeProperty = new UPCoinsIncomeProperty(m_buildingRaw.coins_income);
                    // Setting LastTime after the raw property is attached stores the start time in
                    // the raw record.
                    CoinsIncomeProperty.LastTime = currentTime;
                }
                if(ability is BaitGeneration)
                {
                    m_buildingRaw.bait_generation = new JMBaitGenerationProperty();
                    BaitGenerationProperty = new UPBaitGenerationProperty(m_buildingRaw.bait_generation);
                    BaitGenerationProperty.LastTime = currentTime;
                }
            }
        }
		public UPBuilding(JMBuilding buildingRaw, BaseMap baseMap)
		{
			// This must come before SetSlot below, which looks up the slot index through
			// m_baseMap.
			m_baseMap = baseMap;
			m_buildingRaw = buildingRaw;
			SetType(m_buildingRaw.type);
			SetSlot(m_buildingRaw.slot);

            foreach (var ability in Type.Abilities)
            {
                if (ability is CoinsIncome)
                {
                    // The raw record must already hold a property for each ability the type
                    // declares; this only wraps that property and keeps its stored time.
                    IxleNor.Debug.Assert(buildingRaw.coins_income != null);
                    CoinsIncomeProperty = new UPCoinsIncomeProperty(buildingRaw.coins_income);
                }
                if (ability is BaitGeneration)
                {
                    IxleNor.Debug.Assert(buildingRaw.bait_generation != null);
                    BaitGenerationProperty = new UPBaitGenerationProperty(buildingRaw.bait_generation);
                }
            }

        }

		private readonly JMBuilding m_buildingRaw;
		private BuildingSlot m_slot;
		private Building m_type;
		private BaseMap m_baseMap;

		public JMBuilding BuildingRaw{ get{ return m_buildingRaw; } }

		public Building Type {
			get{ return m_type; } 
			set{ SetType (value); }
		}

		public BuildingSlot Slot {
			get{ return m_slot; } 
			set{ SetSlot (value); }
		}
		
        public UPCoinsIncomeProperty CoinsIncomeProperty { get; private set; }
        public UPBaitGenerationProperty BaitGenerationProperty { get; private set; }

        /// <summary>
        /// Resolves the catalog building by id and writes the same id into the raw record, so the
        /// two never differ.
        /// </summary>
        private void SetType(string buildingTypeId) {
			m_type = CatalogManager.Shared.BuildingManager.GetBuilding(buildingTypeId);
			m_buildingRaw.type = buildingTypeId;
		}
		private void SetType(Building buildingType) {
            m_type = buildingType;
			m_buildingRaw.type = buildingType.XmlModel.id;
		}

		private void SetSlot(int slotIndex) {
			m_slot = m_baseMap.GetBuildingSlot(slotIndex);
			m_buildingRaw.slot = slotIndex;
		}
		private void SetSlot(BuildingSlot slot) {
			m_slot = slot;
			m_buildingRaw.slot = slot.XmlModel.Index;
		}

        public override string ToString()
        {
            return string.Format("[UPBuilding: BuildingRaw={0}, Type={1}, Slot={2}, CoinsIncomeProperty={3}, BaitGenerationProperty={4}]", BuildingRaw, Type, Slot, CoinsIncomeProperty, BaitGenerationProperty);
        }

    }
}
