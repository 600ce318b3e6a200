/*
 * Wraps one map region and builds its position at construction. It needs no cross-reference step.
 */
using System;
using UnityEngine;

namespace ZennoNix.Catalog
{
    public class FishingLocationRegion
    {
        /// <summary>
        /// MapImage must be present; only its Path may be null.
        /// </summary>
        public FishingLocationRegion(XMLModel.FishingLocationRegion1 xmlModel) {
            XmlModel = xmlModel;
            Location = new Position(XmlModel.Location);
		    IxleNor.Debug.Assert(XmlModel.MapImage.Path == null || XmlModel.MapImage.Path.Contains("\\") == false, "Invalid image url");
        }

        public XMLModel.FishingLocationRegion1 XmlModel { get; private set; }
        public Position Location { get; private set; }

        /// <summary>
        /// The result is formatted as "id/Name/&lt;Location&gt;".
        /// </summary>
        public override string ToString()
        {
            return 
                XmlModel.id + "/" + 
                XmlModel.Name + "/" + 
                Location;
        }
    }
}
