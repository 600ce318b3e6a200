using System;

using UnityEngine;
using api.async;

namespace api
{
	/// <summary>
	/// Account endpoints; each call starts its own coroutine on the scheduler and returns at once.
	/// </summary>
	public class AccountService : System.Object
	{
		/// <summary>
		/// Coroutines stop if this behaviour is disabled or destroyed.
		/// </summary>
		MonoBehaviour _scheduler;

		public AccountService (MonoBehaviour scheduler): base ()
		{
			_scheduler = scheduler;
		}
		/// <summary>
		/// Helper method to notify API server what is the Account profile has been updated.
		/// Available at /api/account/update.
		/// </summary>
		/// <param name="request">
		/// Request, supplied as HTTP body, passed to API.
		/// </param>
		/// <param name="handler">
		/// Handler for response, containing operation result.
		/// </param>
		/// <param name="errHandler">
		/// Handler for reported errors and rejects.
		/// </param>
		public void UpdateProfile(string request, ResponseHandler handler, ErrorHandler errHandler) {
			var action = new network.PostRequestAction (Constants.API_URL, "api/account/update", request);
			_scheduler.StartCoroutine(action.Execute(handler, errHandler));
		}
		/// <summary>
		/// Sends no query parameters, so the server sees an empty query.
		/// </summary>
		public void GetEvents(ResponseHandler handler, ErrorHandler errHandler) {
			var action = new network.GetRequestAction (Constants.API_URL, "api/account/events");
			_scheduler.StartCoroutine(action.Execute(handler, errHandler));
		}
		/// <summary>
		/// Request is a JSON body sent unchanged; the session cookie identifies the account.
		/// </summary>
		public void CloseEvent(string request, ResponseHandler handler, ErrorHandler errHandler) {
			var action = new network.PostRequestAction (Constants.API_URL, "api/account/events/close", request);
			_scheduler.StartCoroutine(action.Execute(handler, errHandler));
		}
	}
}
