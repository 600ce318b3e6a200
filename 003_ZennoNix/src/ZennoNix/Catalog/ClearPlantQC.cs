/*
 * Feeds the base class the price (null unless specified), the description and id, a test for a
 * missing plant slot type link, the slot type lookup by link id, and the count.
 */
using System;
using XMLModel = ZennoNix.Catalog.XMLModel;

namespace ZennoNix.Catalog
{
    public class ClearPlantQC : BaseQCWithCustomObjectAndNumber<XMLModel.ClearPlantQC, PlantSlotType>
    {
        public ClearPlantQC(XMLModel.ClearPlantQC xmlModel) : base(xmlModel,
            qc => qc.CompleteForMoneySpecified ? (int?)qc.CompleteForMoney : null, qc => qc.Description, qc => qc.id,
            qc => qc.PlantSlotTypeLink == null, qc => CatalogManager.Shared.PlantSlotTypesManager.GetSlotType(qc.PlantSlotTypeLink.id), qc => qc.Count)
        {
        }
    }
}
