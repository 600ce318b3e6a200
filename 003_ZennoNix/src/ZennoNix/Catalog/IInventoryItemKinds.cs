namespace ZennoNix.Catalog
{
    /// <summary>
    /// An item sold in packs of several pieces.
    /// </summary>
    public interface ICountableInventoryItem
    {
        int PackSize { get; }
    }

    /// <summary>
    /// An item that is used up charge by charge.
    /// </summary>
    public interface IChargableInventoryItem
    {
        int MaxCharge { get; }
    }
}
