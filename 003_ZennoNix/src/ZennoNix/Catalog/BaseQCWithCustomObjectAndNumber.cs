/*
 * Quest condition that carries both a custom object and a count, each converted once at
 * construction. The count is exposed through the countable-condition interface, while the base
 * answers money, description and ID lazily from the stored model.
 */
namespace ZennoNix.Catalog
{
    using System;
    using XmlModel = ZennoNix.Catalog.XMLModel;
    
    public class BaseQCWithCustomObjectAndNumber<TXmlModelClass, TCustomObjectType> : BaseQCWithoutParams<TXmlModelClass>, ICountableQuestCondition
    {
        public BaseQCWithCustomObjectAndNumber(TXmlModelClass xmlModel, Func<TXmlModelClass, int?> completeForMoneyConverter, Func<TXmlModelClass, string> descriptionConverter, Func<TXmlModelClass, string> idConverter, Func<TXmlModelClass, bool> checkForNull, Func<TXmlModelClass, TCustomObjectType> converterObject, Func<TXmlModelClass, int> converterNumber)
            : base(xmlModel, completeForMoneyConverter, descriptionConverter, idConverter)
        {
            // Only the object is guarded: when checkForNull is true, Object stays at its default,
            // but converterNumber still runs on the same model.
            if (!checkForNull(xmlModel))
            {
                Object = converterObject(xmlModel);            
            }
            Number = converterNumber(xmlModel);
        }
            
        public TCustomObjectType Object { get; private set; }

        public int Number { get; private set; }

        #region ICountableQC

        /// <summary>
        /// Returns the number fixed at construction and never re-reads the model.
        /// </summary>
        public int GetCount()
        {
            return Number;
        }

        #endregion
        
        public override string ToString()
        {
            return base.ToString() + ": " + Object + "/" + Number;
        }
    }
}
