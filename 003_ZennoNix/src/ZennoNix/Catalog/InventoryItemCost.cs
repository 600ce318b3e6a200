/*
 * Wraps one XML cost entry and prints it as coins and money joined by a slash, for example 10/0.
 */
namespace ZennoNix.Catalog {
    public class InventoryItemCost {

        public InventoryItemCost(XMLModel.Cost xmlModel) {
            this.XmlModel = xmlModel;
        }

        public XMLModel.Cost XmlModel {
            get; private set;
        }

        public override string ToString() {
            return this.XmlModel.Coins + "/" + this.XmlModel.Money;
        }
        
    }

}
