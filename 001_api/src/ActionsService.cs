/*
 * Sends a request body as a POST to api/actions/execute, running it as a coroutine on the given
 * MonoBehaviour and reporting through the two handlers.
 */
using System;

using UnityEngine;
using api.async;

namespace api
{
	public class ActionsService : System.Object
	{
		MonoBehaviour _scheduler;

		public ActionsService (MonoBehaviour scheduler): base ()
		{
			_scheduler = scheduler;
		}
		public void Execute(string request, ResponseHandler handler, ErrorHandler errHandler) {
			var action = new network.PostRequestAction (Constants.API_URL, "api/actions/execute", request);
			_scheduler.StartCoroutine(action.Execute(handler, errHandler));
		}
	}
}
