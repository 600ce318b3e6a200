/*
 * Carries the error string of a failed purchase event, which ParseEvent requires to be non-null.
 */
using Newtonsoft.Json.Linq;
using JsonCSharpClassGenerator;
using ZennoNix.UserProfile.JSONModel;
using IxleNor;

namespace ZennoNix.UserProfile
{
	/// <summary>
	/// Purchase failed event.
	/// </summary>
	public class UPPurchaseFailedEvent : UPEvent
	{
		public UPPurchaseFailedEvent(JMEvent eventRaw) :
			base(eventRaw)
		{
			Error = eventRaw.@params.error;
		}


		public string Error { get; private set; }


		public override string ToString()
		{
			return base.ToString() + "/" + Error;
		}
	};
}
