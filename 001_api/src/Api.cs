/*
 * Unity component that builds one instance of each service in Awake and passes itself to each of
 * them, so every request coroutine runs on this component. The properties return null until Awake
 * has run.
 */
using UnityEngine;
using api.async;

namespace api
{	
	public class Api : MonoBehaviour
	{
		AccountService _account;
		public AccountService Account {
			get {return _account;}
		}

		ActionsService _actions;
		public ActionsService Actions {
			get {return _actions;}
		}

		AuthService _auth;
		public AuthService Auth {
			get {return _auth;}
		}

		NotificationsService _notifications;
		public NotificationsService Notifications {
			get {return _notifications;}
		}

		StoreService _store;
		public StoreService Store {
			get {return _store;}
		}

		UsersService _users;
		public UsersService Users {
			get {return _users;}
		}

		PingService _ping;
		public PingService Ping {
			get {return _ping;}
		}

		/// <summary>
		/// Coroutines stop when this component's GameObject is deactivated or destroyed.
		/// </summary>
		void Awake ()
		{
			_account = new AccountService (this);
			_actions = new ActionsService (this);
			_auth = new AuthService (this);
			_notifications = new NotificationsService (this);
			_store = new StoreService (this);
			_users = new UsersService (this);
			_ping = new PingService (this);
		}
	}
}
