using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using api.async;

namespace api
{
	/// <summary>
	/// User endpoints; lookups go through the get action, the rest through JSON posts.
	/// </summary>
	public class UsersService : System.Object
	{
		MonoBehaviour _scheduler;

		public UsersService (MonoBehaviour scheduler):base ()
		{
			_scheduler = scheduler;
		}
		/// <summary>
		/// Helper method that allows to create users with collection of accounts.
		/// Available at /api/users/create.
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
		public void Create(string request, ResponseHandler handler, ErrorHandler errHandler) {
			var action = new network.PostRequestAction (Constants.API_URL, "api/users/create", request);
			_scheduler.StartCoroutine(action.Execute(handler, errHandler));
		}
		/// <summary>
		/// Performs search for users, according to specified system ids.
		/// Available at /api/users.
		/// </summary>
		/// <param name="userIds">
		/// List of system user Ids.
		/// </param>
		/// <param name="handler">
		/// Handler for response, containing operation result.
		/// </param>
		/// <param name="errHandler">
		/// Handler for reported errors and rejects.
		/// </param>
		public void Find(ICollection<string> userIds, ResponseHandler handler, ErrorHandler errHandler) {
			var action = new network.GetRequestAction (Constants.API_URL, "api/users");
			// A null userIds throws from ToString; a set expands to userIds[0], userIds[1] and so
			// on, and an empty one sends no parameters. Only IList values expand, so the ids
			// are copied into a list first.
			action.AddParam ("userIds", userIds == null ? null : new List<string> (userIds));
			_scheduler.StartCoroutine(action.Execute(handler, errHandler));
		}
		/// <summary>
		/// Creates event, which will be routed to another end-user.
		/// Available at /api/users/send.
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
		public void SendEvent(string request, ResponseHandler handler, ErrorHandler errHandler) {
			var action = new network.PostRequestAction (Constants.API_URL, "api/users/send", request);
			_scheduler.StartCoroutine(action.Execute(handler, errHandler));
		}
	}
}
