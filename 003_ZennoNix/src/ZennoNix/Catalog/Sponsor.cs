/*
 * Wraps one sponsor from the XML catalog. At construction it checks that its two picture paths
 * contain no backslash, and it formats the sponsor as text.
 */
using ZennoNix.Catalog.XMLModel;
using IxleNor;

namespace ZennoNix.Catalog
{
    public class Sponsor
    {
        public Sponsor(XMLModel.Sponsor xmlModel)
        {
            XmlModel = xmlModel;
            // A null path passes the check. Any path containing a backslash fails it, so paths
            // must use forward slashes.
            Debug.Assert(XmlModel.Picture.Path == null || !XmlModel.Picture.Path.Contains("\\"), "Invalid image url");
            Debug.Assert(XmlModel.PanelPicture.Path == null || !XmlModel.PanelPicture.Path.Contains("\\"), "Invalid image url");
        }

        public XMLModel.Sponsor XmlModel { get; private set; }

        /// <summary>
        /// Has no body, but SponsorsManager still calls it for every sponsor.
        /// </summary>
        public void SetCrossReferences()
        {
        }

        public override string ToString()
        {
            return XmlModel.id
                            + "\n\tName: " + XmlModel.Name
                            + "\n\tReputationNeeded: " + XmlModel.ReputationNeeded;
        }

        /// <summary>
        /// Gives the same text as ToString. SponsortsCondition uses it to list sponsors one after
        /// another.
        /// </summary>
        public string ToShortString()
        {
            return XmlModel.id
                            + "\n\tName: " + XmlModel.Name
                            + "\n\tReputationNeeded: " + XmlModel.ReputationNeeded;
        }
    }
}
