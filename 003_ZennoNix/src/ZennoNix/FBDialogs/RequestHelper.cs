/*
 * Opens the friend-request dialog with the "request.friend" template, passing the exclusion list
 * and callbacks through unchanged.
 */
using System;
using ZennoNix.Catalog;
using ZennoNix.Catalog.XMLModel;
using UnityEngine;

namespace ZennoNix.FBDialogs
{
	public class RequestHelper
	{
		public static void RequestNewFriends(string[] excludeIds, Action<string, string[]> postedCallback, Action canceledCallback, Action<string> failedCallback)
		{
			FBRequestDialog.ShowRequestDialog("request.friend", excludeIds, postedCallback, canceledCallback, failedCallback);
		}
	}
}
