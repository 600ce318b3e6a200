/*
 * Wraps one XML request template and exposes its message. The XML model stays reachable so
 * RequestTemplatesManager can key templates by its id.
 */
using ZennoNix.Catalog.XMLModel;

namespace ZennoNix.Catalog
{
    public class RequestTemplate
    {
        public RequestTemplate(XMLModel.RequestTemplate xmlModel)
        {
            XmlModel = xmlModel;
        }

        public XMLModel.RequestTemplate XmlModel { get; private set; }

        /// <summary>
        /// Reads through to the XML model on every access rather than keeping a copy.
        /// </summary>
        public string Message
        {
            get { return XmlModel.Message; }
        }

        /// <summary>
        /// Appends the message to the default type name, e.g.
        /// "ZennoNix.Catalog.RequestTemplate/Hello".
        /// </summary>
        public override string ToString()
        {
            return base.ToString() + '/' + Message;
        }
    }
}
