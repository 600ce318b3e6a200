/*
 * Posts a purchase body to api/store/purchase, running the request as a coroutine on the supplied
 * MonoBehaviour and reporting through the given handlers.
 */
using System;

using UnityEngine;
using api.async;

namespace api
{
	public class StoreService : System.Object
	{
		MonoBehaviour _scheduler;

		public StoreService (MonoBehaviour scheduler):base ()
		{
			_scheduler = scheduler;
		}
		public void Purchase(string request, ResponseHandler handler, ErrorHandler errHandler) {
			var action = new network.PostRequestAction (Constants.API_URL, "api/store/purchase", request);
			_scheduler.StartCoroutine(action.Execute(handler, errHandler));
		}
	}
}
