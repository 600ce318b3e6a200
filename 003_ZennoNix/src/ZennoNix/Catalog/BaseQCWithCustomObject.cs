/*
 * Quest condition that holds one custom object, converted from the XML model once at construction.
 * The money, description and ID in its base are instead evaluated lazily on each call.
 */
namespace ZennoNix.Catalog
{
    using System;
    using XmlModel = ZennoNix.Catalog.XMLModel;

    public class BaseQCWithCustomObject<TXmlModelClass, TCustomObjectType> : BaseQCWithoutParams<TXmlModelClass>
    {
        public BaseQCWithCustomObject(TXmlModelClass xmlModel, Func<TXmlModelClass, int?> completeForMoneyConverter, Func<TXmlModelClass, string> descriptionConverter, Func<TXmlModelClass, string> idConverter, Func<TXmlModelClass, bool> checkForNull, Func<TXmlModelClass, TCustomObjectType> converter)
            : base(xmlModel, completeForMoneyConverter, descriptionConverter, idConverter)
        {
            // When checkForNull reports true, the converter is never called and Object keeps its
            // default value, which is null for reference types.
            if (!checkForNull(xmlModel))
            {
                Object = converter(xmlModel);
            }
        }

        public TCustomObjectType Object { get; private set; }

        public override string ToString()
        {
            return base.ToString() + ": " + Object;
        }
    }
}
