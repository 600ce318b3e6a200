/*
 * Runs one WWW request at a time and polls it from Update each frame. RequestUrl stores the two
 * handlers and starts the request. When the request finishes or reports an error, the fields are
 * cleared and exactly one handler receives either the response text or an error message.
 */
using System;
using UnityEngine;

namespace ZennoNix.Common
{
	public class WWWController : MonoBehaviour
	{
		private static log4net.ILog LOG = log4net.LogManager.GetLogger(typeof(WWWController));

		private System.Action<string> m_successHandler;
		private System.Action<string> m_errorHandler;

		private WWW m_www;
		
		// Update is called once per frame
		void Update ()
		{
			if(m_www != null)
			{
				if(m_www.isDone)
				{
					// The fields are copied and cleared before a handler runs, so the handler may
					// start the next request without tripping the assert in RequestUrl and without
					// its new state being wiped.
					WWW www = m_www;
					System.Action<string> successHandler = m_successHandler;
					System.Action<string> errorHandler = m_errorHandler;

					m_www = null;
					m_successHandler = null;
					m_errorHandler = null;

					LOG.Debug("RequestUrl completed: " + www.text);
					// A null or empty error string counts as success.
					if(www.error != null && !www.error.Equals(String.Empty))
					{
						LOG.Error("Network error during RequestUrl: " + www.error);
						errorHandler("Network error during RequestUrl: " + www.error);
					}
					else
					{
						LOG.Debug("RequestUrl successed: " + www.text);
						successHandler(www.text);
					}
				}
				else if(m_www.error != null && !m_www.error.Equals(String.Empty))
				{
					// An error can show up before isDone, and it is handled the same way, with the
					// fields cleared before the handler runs.
					LOG.Debug("RequestUrl failed: " + m_www.error);
					string error = m_www.error;
					System.Action<string> errorHandler = m_errorHandler;
					m_www = null;
					m_successHandler = null;
					m_errorHandler = null;
					errorHandler(error);
				}
			}
		}

		public void RequestUrl(string url, System.Action<string> successHandler, System.Action<string> errorHandler)
		{
			IxleNor.Debug.Assert(m_successHandler == null && m_errorHandler == null, "Previous calls to RequestUrl has not completed before the current call.");

			LOG.Debug("RequestUrl: " + url);

			m_successHandler = successHandler;
			m_errorHandler = errorHandler;
			RequestUrl(url);
		}

		private void RequestUrl(string url)
		{
			LOG.Debug("RequestUrl begin.");

			m_www = new WWW(url);
		}
	}
}
