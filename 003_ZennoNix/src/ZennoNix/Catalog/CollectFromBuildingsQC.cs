/*
 * Builds a collect-from-buildings condition whose target is either a coin amount or an item count,
 * chosen by the XML choice element, with an optional building resolved from the shared catalog.
 */
using XmlModel = ZennoNix.Catalog.XMLModel;

namespace ZennoNix.Catalog
{
    public class CollectFromBuildingsQC : BaseQCWithoutParams<XmlModel.CollectFromBuildingsQC>, ICountableQuestCondition
    {
        public CollectFromBuildingsQC(XmlModel.CollectFromBuildingsQC xmlModel) : base(xmlModel, qc => qc.CompleteForMoneySpecified ? (int?)qc.CompleteForMoney : null, qc => qc.Description, qc => qc.id)
        {
            if (xmlModel.BuildingLink != null)
                Building = CatalogManager.Shared.BuildingManager.GetBuilding(xmlModel.BuildingLink.id);

            // ItemElementName tells which element filled Item, and any other choice leaves both
            // Coins and Count null.
            switch (xmlModel.ItemElementName)
            {
                case XmlModel.ItemChoiceType2.Coins:
                    Coins = (int)xmlModel.Item;
                    break;
                case XmlModel.ItemChoiceType2.Count:
                    Count = (int)xmlModel.Item;
                    break;
            }
        }

        public int GetCount()
        {
            // Coins wins over Count, then 1: Coins 500 gives 500, only Count 3 gives 3, and
            // neither gives 1.
            if (Coins.HasValue)
                return Coins.Value;

            if (Count.HasValue)
                return Count.Value;

            return 1;
        }

        public Building Building
        {
            get;
            private set;
        }

        public int? Coins
        {
            get;
            private set;
        }

        public int? Count
        {
            get;
            private set;
        }
    }
}
