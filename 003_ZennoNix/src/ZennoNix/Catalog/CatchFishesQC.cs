/*
 * Builds a catch-fish quest condition from its XML model. The base receives selectors for the
 * complete-for-money price (null when not specified), the description and the id. The constructor
 * then resolves each optional link to a catalog object through CatalogManager.Shared. A link
 * missing from the XML leaves its property null, which ToString reports as "Any …", so null means
 * that element is unrestricted. GetCount exposes Count through ICountableQuestCondition.
 */
using System.Xml.Serialization;
using XMLModel = ZennoNix.Catalog.XMLModel;


namespace ZennoNix.Catalog
{
    public class CatchFishesQC : BaseQCWithoutParams<XMLModel.CatchFishesQC>, ICountableQuestCondition
    {
        public CatchFishesQC(XMLModel.CatchFishesQC xmlModel) : base(xmlModel, qc => qc.CompleteForMoneySpecified ? (int?)qc.CompleteForMoney : null, qc => qc.Description, qc => qc.id)
        {
            // Each lookup runs only when its link element is present, because the id is read from
            // the link object itself and a null link would throw.
            if (xmlModel.FishSpeciesLink != null)
                FishSpecies = CatalogManager.Shared.FishSpeciesManager.GetFishSpecies(xmlModel.FishSpeciesLink.id);

			if (xmlModel.LocationLink != null)
				FishingLocation = CatalogManager.Shared.FishingLocationsManager.GetFishingLocation(xmlModel.LocationLink.id);

			if (xmlModel.LureLink != null)
				Lure = CatalogManager.Shared.InventoryManager.GetLure(xmlModel.LureLink.id);

			if (xmlModel.BaitLink != null)
				Baits = CatalogManager.Shared.InventoryManager.GetBaits(xmlModel.BaitLink.id);

			if (xmlModel.FishFoodLink != null)
				FishFood = CatalogManager.Shared.InventoryManager.GetFishFood(xmlModel.FishFoodLink.id);

			if (xmlModel.ReelLink != null)
				ReelAndLine = CatalogManager.Shared.InventoryManager.GetReelAndLine(xmlModel.ReelLink.id);

			if (xmlModel.RodLink != null)
				Rod = CatalogManager.Shared.InventoryManager.GetRod(xmlModel.RodLink.id);

			// Count is copied unconditionally. The flags below follow the XmlSerializer Specified
			// convention: an unspecified value stays null rather than becoming false or 0.
			Count = xmlModel.Count;
			if (xmlModel.IsMonsterSpecified)
				IsMonster = xmlModel.IsMonster;
			
			if (xmlModel.WithHardROESpecified)
				WithHardROE = xmlModel.WithHardROE;
			
			if (xmlModel.IsTrophySpecified)
				IsTrophy = xmlModel.IsTrophy;
			
			if (xmlModel.WeightAtLeastSpecified)
				WeightAtLeast = xmlModel.WeightAtLeast;
        }

        public FishSpecies FishSpecies
        {
            get;
            private set;
        }

		public FishingLocation FishingLocation
        {
            get;
            private set;
        }

		public Lure Lure
        {
            get;
            private set;
        }
		 
		public Baits Baits
        {
            get;
            private set;
        }

		public FishFood FishFood
        {
            get;
            private set;
        }

		public ReelAndLine ReelAndLine
        {
            get;
            private set;
        }
		 
		public Rod Rod
        {
            get;
            private set;
        }

		public int Count
        {
            get;
            private set;
        }

		/// <summary>
		/// Null means the XML set no constraint here, which is distinct from an explicit false.
		/// </summary>
		public bool? IsMonster
        {
            get;
            private set;
        }

		public bool? WithHardROE
        {
            get;
            private set;
        }

		public bool? IsTrophy
        {
            get;
            private set;
        }

		public float? WeightAtLeast
        {
            get;
            private set;
        }


        public int GetCount()
        {
            return Count;
        }

        public override string ToString()
        {
            // A null nullable concatenates as an empty string, so an unset IsMonster prints as
            // "IsMonster: " with nothing after it.
            return base.ToString() + ": " +
				"\n\tFishSpecies: " + (FishSpecies != null ? FishSpecies.XmlModel.Name : "Any FishSpecies") +
				"\n\tLake: " + (FishingLocation != null ? FishingLocation.XmlModel.Name : "Any Lake") +
				"\n\tLure: " + (Lure != null ? Lure.XmlModel.Title : "Any Lure") +
				"\n\tBait: " + (Baits != null ? Baits.XmlModel.Title : "Any Bait") +
				"\n\tFishFood: " + (FishFood != null ? FishFood.XmlModel.Title : "Any FishFood") +
				"\n\tReelAndLine: " + (ReelAndLine != null ? ReelAndLine.XmlModel.Title : "Any ReelAndLine") +
				"\n\tRod: " + (Rod != null ? Rod.XmlModel.Title : "Any Rod") +
				"\n\tCount: " + Count +
				"\n\tIsMonster: " + IsMonster+
				"\n\tWithHardROE: " + WithHardROE;
        }
    }
}
