/*
 * Adapts an XML condition model into a condition on a count of one fish species, giving the base
 * class a selector for each field.
 */
using System;
using System.Linq;

namespace ZennoNix.Catalog
{
    public class AcquireLargeStockOfFishQC: BaseQCWithCustomObjectAndNumber<
        ZennoNix.Catalog.XMLModel.AcquireLargeStockOfFishQC,
        FishSpecies>
    {
        public AcquireLargeStockOfFishQC(ZennoNix.Catalog.XMLModel.AcquireLargeStockOfFishQC xmlModel)
            : base(
                xmlModel,
                qc => qc.CompleteForMoneySpecified ? qc.CompleteForMoney : (int?)null,
                qc => qc.Description,
                qc => qc.id,
                qc => qc.FishSpeciesLink == null,
                qc => CatalogManager.Shared.FishSpeciesManager.GetFishSpecies(qc.FishSpeciesLink.id),
                qc => qc.Count
        )
        {
        }
    }
}
