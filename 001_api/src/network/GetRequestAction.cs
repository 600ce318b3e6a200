/*
 * Builds a query-string request to the API and runs it as a coroutine. Callers add parameters with
 * AddParam before Execute. Execute joins them into the query, attaches the stored session cookie,
 * and waits in 0.1 second steps until the download ends, fails or runs past the timeout. One of
 * the two handlers is then called, if it is not null.
 */
namespace api.network
{
    using api.async;
    using system = System;
    using UnityEngine;
    using System.Collections;
    using System.Collections.Generic;
    
    public class GetRequestAction : IRequestAction {
		private system.UriBuilder _url;
		private IDictionary<string, string> _urlParams = new Dictionary<string, string> ();

        public GetRequestAction (string server, string path) {
            _url = new system.UriBuilder(server + path);
        }

        /// <summary>
        /// Any IList expands to indexed names, so name x with {"a","b"} adds x[0]=a and x[1]=b;
        /// other values add one pair. Values go through ToString, so a null value or element
        /// throws, and a repeated name throws from Dictionary.Add.
        /// </summary>
        public void AddParam (string name, object val) {
            if (val is IList) {
                var array = (IList)val;
                
                for (int i = 0; i < array.Count; i++) {
                    _urlParams.Add (string.Format ("{0}[{1}]", name, i), array[i].ToString ());
                }
            } else {
                _urlParams.Add (name, val.ToString ());
            }           
        }

        public IEnumerator Execute (ResponseHandler handler, ErrorHandler errHandler) {
            var request_body = system.Text.Encoding.UTF8.GetBytes("{}");
            
            string query_params = "";
            foreach (KeyValuePair<string, string> param in _urlParams) {
                query_params += string.Format ("{0}={1}&", param.Key, param.Value);
            }           
            // Each pair ends with '&' and the last one is trimmed, giving a=1&b=2; with no
            // parameters the query is empty.
            _url.Query = query_params.TrimEnd ('&');

            // setup post request
            Hashtable headers = new Hashtable ();
            headers.Add ("Referer", Constants.API_URL);
            headers.Add ("Connection", "Keep-Alive");
            headers.Add ("Content-Type", "application/json; charset=UTF-8");
            // The fixed body "{}" is two UTF-8 bytes, so Content-Length is 2.
            headers.Add ("Content-Length", request_body.Length);

            // add session_cookie
            if (Session.SessionCookieIsSet)
                headers.Add ("Cookie", Session.GetSessionCookie ());
            
            Debug.Log (_url.Query);
            Debug.Log (_url.Uri.AbsoluteUri);
            
            // setup a timeout
            var time_start = Time.time;
            // TIMEOUT is in milliseconds, so 100000 gives a limit of 100 seconds measured with
            // Time.time.
            var time_limit = (float)Constants.TIMEOUT / 1000f;

            // perform actual request
            var www = new WWW(_url.Uri.AbsoluteUri, request_body, headers);

            // check for timeout
            while (Time.time - time_start < time_limit && !www.isDone && www.error == null) {
                yield return new WaitForSeconds(0.1f);					
            }

            // check for error or timeout
            if (www.isDone && string.IsNullOrEmpty (www.error)) {
                
                // report results
                if (handler != null) {                    
                    handler.Invoke (www.text);
                }
            } else {
                // Checked in this order: a non-empty error comes first, then the elapsed limit.
                // Otherwise the loop stopped with neither, for example on an empty but non-null
                // error before completion, which reports unexpected result.
                if (!string.IsNullOrEmpty (www.error)) {
                    if (errHandler != null) {
                        errHandler.Invoke (www.error);
                    }
                } else if (Time.time - time_start >= time_limit) {
                    if (errHandler != null) {
                        errHandler.Invoke ("the operation timed out");                        
                    }
                }
                else {
                    // no results condition
                    if (errHandler != null) {
                        errHandler.Invoke ("unexpected result");                        
                    }
                }
            }
        }
    }
}
