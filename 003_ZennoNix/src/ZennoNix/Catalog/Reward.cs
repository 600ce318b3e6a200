/*
 * Converts an XML reward into runtime form, resolving fish species links through
 * CatalogManager.Shared and wrapping each items pack, then counts or prints its prizes. Missing
 * fish or inventory sections become empty arrays, so GetPrizesCount and ToString always work on
 * non-null arrays.
 */
using System;
using System.Linq;
using ZennoNix.Catalog.XMLModel;

namespace ZennoNix.Catalog
{
	/// <summary>
	/// Simple value model object related to XML-part of Reward
	/// </summary>
	public class Reward
	{
		public Reward(XMLModel.Reward xmlModel)
		{
		    XmlModel = xmlModel;
			// Either the Fishes section or its link array may be absent, and either case yields an
			// empty array rather than null.
			FishSpecies = XmlModel.Fishes != null && XmlModel.Fishes.FishSpeciesLink != null
				? Array.ConvertAll(XmlModel.Fishes.FishSpeciesLink, item => CatalogManager.Shared.FishSpeciesManager.GetFishSpecies(item.id))
				: new FishSpecies[0];
		    // Each XML pack gets its own ItemsPack wrapper, in the same order as the XML packs.
		    InventoryItems = xmlModel.InventoryItems != null && xmlModel.InventoryItems.ItemsPack != null 
		        ? Array.ConvertAll(xmlModel.InventoryItems.ItemsPack, item => new ItemsPack(item)) 
		        : new ItemsPack[0];
		}

	    public XMLModel.Reward XmlModel { get; private set; }

	    public ItemsPack[] InventoryItems { get; private set; }
		public FishSpecies[] FishSpecies { get; private set; }

	    /// <summary>
	    /// Counts each pack and each fish species as one prize, plus each positive scalar once
	    /// regardless of size. For example, 2 packs, 1 fish, Coins 100, Energy 5 and everything
	    /// else 0 gives 2 + 1 + 1 + 1 = 5.
	    /// </summary>
	    public int GetPrizesCount()
	    {
	        var result = 0;
	        result += InventoryItems.Length;
	        result += FishSpecies.Length;
	        if (XmlModel.Coins > 0)
                result++;
            if (XmlModel.Money > 0)
                result++;
            if (XmlModel.Expirience > 0)
                result++;
            if (XmlModel.Reputation > 0)
                result++;
            if (XmlModel.Stamina > 0)
                result++;
            if (XmlModel.Energy > 0)
                result++;

            return result;
	    }

	    public override string ToString()
		{
			var result = "Coins: " + XmlModel.Coins
				+ "\nMoney: " + XmlModel.Money 
				+ "\nExpirience: " + XmlModel.Expirience
				+ "\nReputation: " + XmlModel.Reputation
				+ "\nStamina: " + XmlModel.Stamina
				+ "\nEnergy: " + XmlModel.Energy;
			// Aggregate is seeded with the text so far plus a heading, then appends each pack on
			// its own tab-indented line; fish species follow the same way.
			result = InventoryItems.Aggregate(result + "\nInventoryItems: ", (current, item) => current + "\n\t" + item);
			result = FishSpecies.Aggregate(result + "\nFishSpecies: ", (current, item) => current + "\n\t" + item);
			return result;
		}
	}
}
