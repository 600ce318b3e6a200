/*
 * Wires a catch-loot condition into the base class: price (null unless specified), description,
 * id, a missing-location test, a FishingLocation lookup by link id, and the count.
 */
using System;
using XMLModel = ZennoNix.Catalog.XMLModel;

namespace ZennoNix.Catalog
{
    public class CatchLootQC : BaseQCWithCustomObjectAndNumber<XMLModel.CatchLootQC, FishingLocation>
    {
        public CatchLootQC(XMLModel.CatchLootQC xmlModel) : base(xmlModel,
            qc => qc.CompleteForMoneySpecified ? (int?)qc.CompleteForMoney : null, qc => qc.Description, qc => qc.id,
            qc => qc.LocationLink == null, qc => CatalogManager.Shared.FishingLocationsManager.GetFishingLocation(qc.LocationLink.id), qc => qc.Count)
        {
        }
    }
}
