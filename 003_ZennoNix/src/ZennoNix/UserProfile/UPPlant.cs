/*
 * Wraps a raw plant record with its catalog plant type and slot. Each setter writes the resolved
 * object and its id or slot index into the raw record, so the two stay matched.
 */
using System;
using ZennoNix.Catalog;
using ZennoNix.UserProfile.JSONModel;

namespace ZennoNix.UserProfile
{
	public class UPPlant
	{
		/// <summary>
		/// Builds a fresh record from the type id and slot index; m_baseMap is not set on this
		/// path.
		/// </summary>
		public UPPlant(Plant type, PlantSlot slot)
		{
			m_plantRaw = new JMPlant {type = type.XmlModel.id, slot = slot.XmlModel.Index};
			m_type = type;
			m_slot = slot;
		}
		public UPPlant(JMPlant plantRaw, BaseMap baseMap)
		{
			// Assigned before SetSlot(int), which resolves the slot index through m_baseMap.
			m_baseMap = baseMap;
			m_plantRaw = plantRaw;
			SetType(plantRaw.type);
			SetSlot(plantRaw.slot);
		}

		private readonly JMPlant m_plantRaw;
        private PlantSlot m_slot;
		private Plant m_type;
		private BaseMap m_baseMap;

		public JMPlant PlantRaw{ get{ return m_plantRaw; } }

		public Plant Type {
			get{ return m_type; } 
			set{ SetType (value); }
		}

		public PlantSlot Slot {
			get{ return m_slot; } 
			set{ SetSlot (value); }
		}

        private void SetType (string plantTypeId) {
			m_type = CatalogManager.Shared.PlantsManager.GetPlant(plantTypeId);
			m_plantRaw.type = plantTypeId;
		}
		private void SetType(Plant plantType) {
			m_type = plantType;
			m_plantRaw.type = plantType.XmlModel.id;
		}

		private void SetSlot (int slotIndex) {
			m_slot = m_baseMap.GetPlantSlot(slotIndex);
			m_plantRaw.slot = slotIndex;
		}
		private void SetSlot (PlantSlot slot) {
			m_slot = slot;
			m_plantRaw.slot = slot.XmlModel.Index;
		}
        
    }
}
