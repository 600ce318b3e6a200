/*
 * Profile item for a Cloth catalog entry; it keeps only the base id and adds no state.
 */
namespace ZennoNix.UserProfile
{
    using ZennoNix.Catalog;
    using ZennoNix.UserProfile.JSONModel;

    public class UPCloth : UPBaseItem
    {
        public UPCloth(JMItem itemRaw) : base(itemRaw)
        {
        }

        public UPCloth(Cloth item) : base(item)
        {
        }
    }
}
