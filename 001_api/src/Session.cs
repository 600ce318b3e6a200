/*
 * Holds the session cookie in a shared static table under one Cookie key. Both request actions
 * send it when set.
 */
using System.Collections;

namespace api
{
	public static class Session
	{
		static Hashtable session_ident = new Hashtable();

		public static void ClearSessionCookie() {
			session_ident["Cookie"] = null;
		}

		public static void SetSessionCookie(string s) {
			session_ident["Cookie"] = s;
		}

		/// <summary>
		/// Returns the live table, so changes made through it affect every later request.
		/// </summary>
		public static Hashtable SessionCookie {
			get {
				return session_ident;
			}
		}

		public static string GetSessionCookie() {
			return session_ident["Cookie"] as string;
		}

		public static bool SessionCookieIsSet {
			get {
				return (session_ident["Cookie"] != null);
			}
		}
	}
}
