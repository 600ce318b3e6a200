/*
 * Root of the quest-condition hierarchy. It stores an XML model plus three converter delegates,
 * and answers each IQuestCondition query by running the matching delegate against the stored model
 * on every call. Subclasses add values that they convert once in their own constructors instead.
 */
namespace ZennoNix.Catalog
{
    using System;
    using XmlModel = ZennoNix.Catalog.XMLModel;
    
    public class BaseQCWithoutParams<TXmlModelClass> : IQuestCondition
    {
        private readonly Func<TXmlModelClass, int?> m_completeForMoneyConverter;
        private readonly Func<TXmlModelClass, string> m_descriptionConverter;
        private readonly Func<TXmlModelClass, string> m_idConverter;
        private readonly TXmlModelClass m_xmlModel;

        public BaseQCWithoutParams(TXmlModelClass xmlModel, Func<TXmlModelClass, int?> completeForMoneyConverter, Func<TXmlModelClass, string> descriptionConverter, Func<TXmlModelClass, string> idConverter)
        {
            m_completeForMoneyConverter = completeForMoneyConverter;
            m_descriptionConverter = descriptionConverter;
            m_idConverter = idConverter;

            m_xmlModel = xmlModel;
        }

        #region Implementation of IQuestCondition

        public int? GetCompleteForMoney()
        {
            // Re-evaluated on every call; a null from the converter passes straight through to the
            // caller.
            return m_completeForMoneyConverter(m_xmlModel);
        }

        public string GetDescription()
        {
            return m_descriptionConverter(m_xmlModel);
        }

        public XmlModel.Asset GetPicture()
        {
			return new XmlModel.Asset() { Path = "qwe" };
        }

        public string GetID()
        {
            return m_idConverter(m_xmlModel);
        }

        #endregion
		
		#region Overrides of Object

        public override string ToString()
        {
            // Uses the runtime type, so each subclass's ToString starts with its concrete class
            // name.
            return GetType().Name;
        }

        #endregion

    }
}
