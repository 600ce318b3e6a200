/*
 * Posts a registration body to api/notifications/register as a coroutine on the MonoBehaviour
 * passed in. Results and errors are delivered through the handlers.
 */
using System;

using UnityEngine;
using api.async;

namespace api
{
	public class NotificationsService : System.Object
	{
		MonoBehaviour _scheduler;

		public NotificationsService (MonoBehaviour scheduler):base ()
		{
			_scheduler = scheduler;
		}
		public void Register(string request, ResponseHandler handler, ErrorHandler errHandler) {
			var action = new network.PostRequestAction (Constants.API_URL, "api/notifications/register", request);
			_scheduler.StartCoroutine(action.Execute(handler, errHandler));
		}
	}
}
