namespace ZennoNix.Catalog
{
    using XmlModel = ZennoNix.Catalog.XMLModel;

    /// <summary>
    /// A quest condition as the catalog describes it.
    /// </summary>
    public interface IQuestCondition
    {
        int? GetCompleteForMoney();

        string GetDescription();

        XmlModel.Asset GetPicture();

        string GetID();
    }

    /// <summary>
    /// A condition that needs a number of things to be done.
    /// </summary>
    public interface ICountableQuestCondition : IQuestCondition
    {
        int GetCount();
    }
}
