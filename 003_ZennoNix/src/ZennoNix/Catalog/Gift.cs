/*
 * Holds one gift entry from the XML catalog. A later SetCrossReferences pass fills in its unlock
 * conditions and the items it grants, looked up through the shared inventory manager. Until that
 * pass runs, Items is null, so ToString throws.
 */
namespace ZennoNix.Catalog {
    using System;
    using System.Linq;

    public class Gift {

        public Gift(XMLModel.Gift xmlModel) {
            this.XmlModel = xmlModel;
        }

        public XMLModel.Gift XmlModel {
            get; private set;
        }

        public UnlockConditionVariants UnlockConditionVariants {
            get; private set;
        }

        public BaseInventoryItem[] Items {
            get; private set;
        }

        public void SetCrossReferences() {
            this.UnlockConditionVariants = new UnlockConditionVariants(this.XmlModel.UnlockConditions.UnlockCondition);
            // A gift with no item links gets an empty array instead of null, so ToString still has
            // something to iterate.
            this.Items = (this.XmlModel.Items.ItemLink != null) ? 
                Array.ConvertAll(this.XmlModel.Items.ItemLink, item => CatalogManager.Shared.InventoryManager.GetItem(item.id)) :
                new BaseInventoryItem[0];
        }

        public override string ToString() {
            string str = this.XmlModel.id + "/" + this.XmlModel.Title + "\n\tCoins: " + this.XmlModel.Coins + "\n\tUnlockConditionVariants: " + this.UnlockConditionVariants + "\n\tItems: ";
            return this.Items.Aggregate(str, (current, item) => current + ("\n\t\t" + item));
        }
    }

}
