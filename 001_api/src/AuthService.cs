/*
 * Posts login and logout bodies to their endpoints as coroutines on the shared MonoBehaviour. On
 * success, PostRequestAction stores any PLAY_SESSION cookie from the response, and later requests
 * send it back.
 */
using System;

using api.async;
using UnityEngine;

namespace api
{
	public class AuthService : System.Object
	{
		MonoBehaviour _scheduler;
		public AuthService (MonoBehaviour scheduler):base ()
		{
			_scheduler = scheduler;
		}
		public void Login(string request, ResponseHandler handler, ErrorHandler errHandler) {
			var action = new network.PostRequestAction (Constants.API_URL, "api/auth/login", request);
			_scheduler.StartCoroutine(action.Execute(handler, errHandler));
		}
		public void Logout(string request, ResponseHandler handler, ErrorHandler errHandler) {
			var action = new network.PostRequestAction (Constants.API_URL, "api/auth/logout", request);
			_scheduler.StartCoroutine(action.Execute(handler, errHandler));
		}
	}
}
