/*
 * Sends a string body as a POST to the API and runs it as a coroutine, using the same headers,
 * timeout loop and handler dispatch as GetRequestAction. On success it also looks for a
 * PLAY_SESSION entry in the Set-Cookie header and stores it in Session, so later requests of
 * either kind send it back.
 */
namespace api.network
{
    using api.async;
    using system = System;
    using UnityEngine;
    using System.Collections;

    public class PostRequestAction : IRequestAction {
        private system.UriBuilder _url;
        private string _body;

        public PostRequestAction (string server,  string path, string body) {
            _url = new system.UriBuilder(server + path);
            _body = body;
        }

        public IEnumerator Execute (ResponseHandler handler, ErrorHandler errHandler) {
            // setup post request
            var request_body = system.Text.Encoding.UTF8.GetBytes(_body);
            Hashtable headers = new Hashtable ();
            headers.Add ("Referer", Constants.API_URL);
            headers.Add ("Connection", "Keep-Alive");
            headers.Add ("Content-Type", "application/json; charset=UTF-8");
            // Content-Length is the UTF-8 byte count, which can exceed the string length; "é" is
            // one char but two bytes.
            headers.Add ("Content-Length", request_body.Length);

            // add session_cookie
            if (Session.SessionCookieIsSet)
      			headers.Add ("Cookie", Session.GetSessionCookie ());
            
            // setup a timeout
            var time_start = Time.time;
            // 100000 milliseconds gives a 100 second limit; a null body would already have thrown
            // in GetBytes above.
            var time_limit = (float)Constants.TIMEOUT / 1000f;

            // perform actual request
            var www = new WWW(_url.Uri.AbsoluteUri, request_body, headers);

            // check for timeout
            while (Time.time - time_start < time_limit && !www.isDone && www.error == null) {
                yield return new WaitForSeconds(0.1f);					
            }

            // check for error or timeout
            if (www.isDone && string.IsNullOrEmpty (www.error)) {
                
                // parse cookie and save it, if it exists
                if (www.responseHeaders.ContainsKey ("SET-COOKIE")) {
                    char[] delimiter = { ';' };
                    string[] split = www.responseHeaders["SET-COOKIE"].Split (delimiter);
                    foreach(string v in split) {
                        // Keeps the first piece that starts with PLAY_SESSION, so
                        // "PLAY_SESSION=abc; Path=/" stores "PLAY_SESSION=abc". Pieces after a ';'
                        // keep their leading space, so only a match at the very start of a piece
                        // counts. If none matches, the earlier cookie stays.
                        if (v.StartsWith("PLAY_SESSION")) {
                            Session.ClearSessionCookie();
                            Session.SetSessionCookie(v);
                            break;
                        }
                    }
                }
                
                // report results
                if (handler != null) {                    
                    // The cookie is saved before the handler runs, so requests the handler starts
                    // already carry it.
                    handler.Invoke (www.text);
                }
            } else {
                // A non-empty error is reported first, then a timeout; any other stop, such as an
                // empty error string before completion, reports unexpected result.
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
