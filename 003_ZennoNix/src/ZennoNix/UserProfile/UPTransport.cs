/*
 * Profile item for a Transport catalog entry; it keeps only the base id and adds no state.
 */
namespace ZennoNix.UserProfile
{
    using ZennoNix.Catalog;
    using ZennoNix.UserProfile.JSONModel;

    public class UPTransport : UPBaseItem
    {
        public UPTransport(JMItem itemRaw) : base(itemRaw)
        {
        }

        public UPTransport(Transport item) : base(item)
        {
        }
    }
}
