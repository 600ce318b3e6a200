/*
 * Builds a fish-species-amount condition that keeps an optional lake and an optional fish species,
 * each resolved by link id from the shared catalog, alongside the Amount element from the XML, and
 * implements only IQuestCondition.
 */
using System.Xml.Serialization;
using XMLModel = ZennoNix.Catalog.XMLModel;


namespace ZennoNix.Catalog
{
    public class FishSpeciesAmountQC : BaseQCWithoutParams<XMLModel.FishSpeciesAmountQC>, IQuestCondition
    {
        public FishSpeciesAmountQC(XMLModel.FishSpeciesAmountQC xmlModel) : base(xmlModel,
            qc => qc.CompleteForMoneySpecified ? (int?)qc.CompleteForMoney : null, qc => qc.Description, qc => qc.id)
        {
            if(xmlModel.LakeLink != null)
                Lake = CatalogManager.Shared.PlayerSiteManager.GetLake(xmlModel.LakeLink.id);

			if (xmlModel.FishSpeciesLink != null)
				FishSpecies = CatalogManager.Shared.FishSpeciesManager.GetFishSpecies(xmlModel.FishSpeciesLink.id);

			// Amount stays in its XML model type rather than being converted.
			Amount = xmlModel.Amount;
        }

        public XMLModel.FishSpeciesAmount Amount
        {
            get;
            private set;
        }

        public Lake Lake
        {
            get;
            private set;
        }

		public FishSpecies FishSpecies
        {
            get;
            private set;
        }
    }
}
