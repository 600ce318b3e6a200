/*
 * Turns an XML building condition into a condition on a number of one building, resolved through
 * the shared building manager, and keeps the model id as a public string.
 */
using System;
using System.Linq;

namespace ZennoNix.Catalog
{
    public class BuildBuildingQC: BaseQCWithCustomObjectAndNumber<
        ZennoNix.Catalog.XMLModel.BuildBuildingQC, 
        Building>
    {
        public BuildBuildingQC(ZennoNix.Catalog.XMLModel.BuildBuildingQC xmlModel)
            : base(
                xmlModel,
                qc => qc.CompleteForMoneySpecified ? qc.CompleteForMoney : (int?)null,
                qc => qc.Description,
                qc => qc.id,
                qc => qc.BuildingLink == null,
                qc => CatalogManager.Shared.BuildingManager.GetBuilding(qc.BuildingLink.id),
                qc => qc.Count
        )
        {
            // Copies the same id that is handed to the base class's id selector, and is set only
            // here.
            ID = xmlModel.id;
        }

        public String ID
        {
            get;
            private set;
        }
    }
}
