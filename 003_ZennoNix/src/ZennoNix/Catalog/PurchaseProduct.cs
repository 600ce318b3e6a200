/*
 * Purchasable product whose reward is built only in SetCrossReferences, after construction.
 */
namespace ZennoNix.Catalog
{
    using XmlModel = ZennoNix.Catalog.XMLModel.PurchaseProduct;

    public class PurchaseProduct
    {
        public PurchaseProduct(XmlModel xmlModel)
        {
            XmlModel = xmlModel;
            // Image paths may be null but must not contain backslashes.
            IxleNor.Debug.Assert(XmlModel.Image.Path == null || !XmlModel.Image.Path.Contains ("\\"), "Invalid image url");
        }

        public XmlModel XmlModel { get; private set; }

		public Reward Reward { get; private set; }
		
		public void SetCrossReferences ()
		{
			Reward = new Reward (XmlModel.Reward);
			// Requires exactly one prize and a positive money amount in the reward.
			IxleNor.Debug.Assert (Reward.GetPrizesCount () == 1 && Reward.XmlModel.Money > 0, "PurchaseProduct has more than one prize");
		}

        public override string ToString()
        {
            return "PurchaseProduct: " + Reward;
        }
    }
}
