/*
 * Builds an id-keyed map of slot types once from the catalog's XML in the constructor; single
 * lookups assert that the id exists, and GetAllSlotTypes returns a fresh array.
 */
using System;
using ZennoNix.Catalog.XMLModel;
using System.Linq;
using System.Collections.Generic;

namespace ZennoNix.Catalog
{
    public class BuildingSlotTypesManager
    {
        readonly ZennoNix.Catalog.XMLModel.Catalog m_catalog;
        readonly Dictionary<String, BuildingSlotType> m_slotTypesMap;
        
        public BuildingSlotTypesManager( ZennoNix.Catalog.XMLModel.Catalog catalog )
        {
            m_catalog = catalog;
            // ToDictionary throws on a repeated id, so slot-type ids in the catalog must be
            // unique.
            m_slotTypesMap = new List<BuildingSlotType>( Array.ConvertAll( m_catalog.BuildingSlotTypesCatalog.BuildingSlotType, delegate( ZennoNix.Catalog.XMLModel.BuildingSlotType item ) {
                return new BuildingSlotType( item );
            } ) ).ToDictionary( item => item.XmlModel.id );
        }


        // INTERFACE
        public BuildingSlotType GetSlotType( String id )
        {
            // If the assert lets execution continue, the indexer throws KeyNotFoundException for a
            // missing id.
            IxleNor.Debug.Assert( m_slotTypesMap.ContainsKey( id ), "Collection of [BuildingSlotType] must contain requested object with ID: '" + id + "'" );

            return m_slotTypesMap[ id ];
        }

        public BuildingSlotType[] GetAllSlotTypes()
        {
            return m_slotTypesMap.Values.ToArray();
        }
    }
}
