/*
 * Quest condition whose only parameter is a count, read from the XML model by numberConverter in
 * the constructor and reported through GetCount.
 */
namespace ZennoNix.Catalog
{
    using System;
    using XmlModel = ZennoNix.Catalog.XMLModel;
    
    public class BaseQCWithNumber<TXmlModelClass> : BaseQCWithoutParams<TXmlModelClass>, ICountableQuestCondition
    {
        public BaseQCWithNumber(TXmlModelClass xmlModel, Func<TXmlModelClass, int?> completeForMoneyConverter, Func<TXmlModelClass, string> descriptionConverter, Func<TXmlModelClass, string> idConverter, Func<TXmlModelClass, int> numberConverter)
            : base(xmlModel, completeForMoneyConverter, descriptionConverter, idConverter)
        {
            // Converted once here, so later changes to the model do not change Number or GetCount.
            Number = numberConverter(xmlModel);
        }

        public int Number { get; private set; }

        #region ICountableQC

        public int GetCount()
        {
            return Number;
        }

        #endregion

        public override string ToString()
        {
            // The base part is the runtime type name, so a subclass instance prints its own class
            // name before the number.
            return base.ToString() + ": " + Number;
        }
    }
}
