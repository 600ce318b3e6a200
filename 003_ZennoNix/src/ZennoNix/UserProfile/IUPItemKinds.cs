using ZennoNix.Catalog;

namespace ZennoNix.UserProfile
{
	/// <summary>
	/// An owned item that comes in an amount of pieces.
	/// </summary>
	public interface IUPCountableItem
	{
		int Amount { get; set; }

		ICountableInventoryItem CountableType { get; }
	}

	/// <summary>
	/// An owned item that is eaten or drunk.
	/// </summary>
	public interface IUPConsumableItem
	{
	}

	/// <summary>
	/// An owned item that can be equipped.
	/// </summary>
	public interface IUPEquippableItem
	{
	}

	/// <summary>
	/// An owned item that can break and be fixed.
	/// </summary>
	public interface IUPBrokenableItem
	{
		bool Broken { get; set; }
	}

	/// <summary>
	/// An owned item that holds charges.
	/// </summary>
	public interface IUPChargableItem
	{
		int Charge { get; set; }

		IChargableInventoryItem ChargableType { get; }
	}
}
