/*
 * Profile item for a Support catalog entry; it keeps only the base id and adds no state of its
 * own.
 */
namespace ZennoNix.UserProfile
{
    using ZennoNix.Catalog;
    using ZennoNix.UserProfile.JSONModel;

    public class UPSupport : UPBaseItem
    {
        public UPSupport(JMItem itemRaw) : base(itemRaw)
        {
        }

        public UPSupport(global::ZennoNix.Catalog.Support item) : base(item)
        {
        }
    }
}
