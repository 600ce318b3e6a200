/*
 * Holds a short and a long text for a lock reason; both are fixed at construction.
 */
namespace ZennoNix.ShopAndInventory
{
    public class AdditionalLockReason
    {
        /// <summary>
        /// With a single text, that text serves as both the short and the long description.
        /// </summary>
        public AdditionalLockReason(string description)
            : this(description, description)
        {
        }

        public AdditionalLockReason(string shortDescription, string longDescription)
        {
            ShortDescription = shortDescription;
            LongDescription = longDescription;
        }
        
        public string ShortDescription
        {
            get;
            private set;
        }

        public string LongDescription
        {
            get;
            private set;
        }
    }
}
