using System;

using UnityEngine;
using api.async;

namespace api
{
	/// <summary>
	/// Server time query; the reply arrives after network delay, so the reported time is already
	/// old.
	/// </summary>
	public class PingService : System.Object
	{
		MonoBehaviour _scheduler;

		public PingService (MonoBehaviour scheduler):base ()
		{
			_scheduler = scheduler;
		}
		/// <summary>
		/// Helper method to query API server time.
		/// Available at /api/ping/time.
		/// </summary>
		/// <param name="handler">
		/// Handler for response, containing operation result.
		/// </param>
		/// <param name="errHandler">
		/// Handler for reported errors and rejects.
		/// </param>
		public void GetTime(ResponseHandler handler, ErrorHandler errHandler) {
			// Goes through the get action, so no session cookie is saved from this reply.
			var action = new network.GetRequestAction (Constants.API_URL, "api/ping/time");
			_scheduler.StartCoroutine(action.Execute(handler, errHandler));
		}
	}
}
