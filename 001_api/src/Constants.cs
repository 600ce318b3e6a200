/*
 * Base URL that request paths are appended to, and the timeout in milliseconds.
 */
namespace api
{
	public static class Constants
	{
		public static string API_URL = "http://127.0.0.1:9000/";
		public static int TIMEOUT = 100000;
	}
}
