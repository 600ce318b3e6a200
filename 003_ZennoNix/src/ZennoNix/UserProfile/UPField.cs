/*
 * Field map wrapper whose catalog layout always comes from the shared player-site field map.
 */
using ZennoNix.Catalog;
using ZennoNix.UserProfile.JSONModel;
using ZennoNix;

namespace ZennoNix.UserProfile
{
	public class UPField: UPBaseMap
    {

        public UPField(JMBaseMap baseMapRaw, BaseMap baseMap) : base(baseMapRaw, baseMap) { }

        /// <summary>
        /// Starts an empty raw field and binds the base collections to it.
        /// </summary>
        public UPField() {
            FieldRaw = new JMField();
            InitBaseMap(FieldRaw);
        }
        
        public JMField FieldRaw { get; private set; }

        public override BaseMap GetBaseMap()
        {
            return CatalogManager.Shared.PlayerSiteManager.FieldMap;
        }

    }
}
