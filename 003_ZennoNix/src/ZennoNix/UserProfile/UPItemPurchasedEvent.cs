/*
 * Reads an item purchase event's item id and quantity from its raw parameters, and asserts that
 * the quantity is one.
 */
using Newtonsoft.Json.Linq;
using JsonCSharpClassGenerator;
using ZennoNix.UserProfile.JSONModel;
using IxleNor;

namespace ZennoNix.UserProfile
{
	public class UPItemPurchasedEvent : UPEvent
	{
		public UPItemPurchasedEvent(JMEvent eventRaw) :
			base(eventRaw)
		{
			ItemId = eventRaw.@params.itemId;
			// ParseEvent rejects a null quantity before construction, so on that path the cast
			// always receives a value.
			Quantity = (int)eventRaw.@params.quantity;
			
			Debug.Assert(Quantity == 1, "Unexpected UPItemPurchasedEvent quantity, all logic expects Quantity == 1");
		}


		public string ItemId { get; private set; }


		public int Quantity { get; private set; }


		public override string ToString()
		{
			return base.ToString() + "/" + ItemId + "/" + Quantity;
		}
	};
}
