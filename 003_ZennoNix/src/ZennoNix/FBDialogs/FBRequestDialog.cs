/*
 * Shows a Facebook app-request dialog whose message comes from a catalog request template,
 * excluding the given user ids, and reports a single outcome. The routine subscribes one-shot
 * handlers to the current FacebookManager's request, not-completed, failed and completed-with-URL
 * events. Whichever fires first detaches all four and calls the matching callback.
 */
using System;
using System.Collections.Generic;
using ZennoNix.Catalog;
using UnityEngine;
using System.Linq;

namespace ZennoNix.FBDialogs
{
	public class FBRequestDialog
	{	
		static void ShowRequestDialogRoutine(string message, string[] excludeIds, Action<string, string[]> postedCallback, Action canceledCallback, Action<string> failedCallback)
		{	
			Dictionary<string,string> param = new Dictionary<string, string>();
			param.Add("message", message);
			param.Add("show_error", "true");
			// Ids are joined with a trailing comma: {"11","22"} gives "11,22,", and an empty array
			// gives an empty string. A null array makes Aggregate throw.
			param.Add("exclude_ids", excludeIds.Aggregate(string.Empty, (res, id) => res + id + ","));
			
			// These start as null so releaseEvents can capture the variables before the lambdas
			// are assigned.
			Action<string, string[]> dialogCompletedEvent = null;
			Action dialogDidNotCompleteEvent = null;
			Action <string> dialogFailedEvent = null;
			Action <string> dialogDidCompleteWithUrl = null;
			
			Action releaseEvents = () => 
			{
				FacebookManager.CurrentSceneManager().requestCompletedEvent -= dialogCompletedEvent;
				FacebookManager.CurrentSceneManager().dialogDidNotCompleteEvent -= dialogDidNotCompleteEvent;
				FacebookManager.CurrentSceneManager().dialogFailedEvent -= dialogFailedEvent;
				FacebookManager.CurrentSceneManager().dialogCompletedWithUrlEvent -= dialogDidCompleteWithUrl;
			};
			
			dialogCompletedEvent = (id, recipients) => 
			{
				releaseEvents();
				
				postedCallback(id, recipients);
			};
			
			dialogDidNotCompleteEvent = () => 
			{
				releaseEvents();
				
				canceledCallback();
			};
			
			// Completion with a URL is reported to the caller as a cancellation, not as a posted
			// request.
			dialogDidCompleteWithUrl = url =>
			{
				releaseEvents();
				
				canceledCallback();
			};
			
			dialogFailedEvent = (error) => 
			{
				releaseEvents();
				
				failedCallback(error);
			};
			
			FacebookManager.CurrentSceneManager().requestCompletedEvent += dialogCompletedEvent;
			FacebookManager.CurrentSceneManager().dialogDidNotCompleteEvent += dialogDidNotCompleteEvent;
			FacebookManager.CurrentSceneManager().dialogFailedEvent += dialogFailedEvent;
			FacebookManager.CurrentSceneManager().dialogCompletedWithUrlEvent += dialogDidCompleteWithUrl;
			
			FBAndroidBinding.Shared().showDialog("apprequests", param);
		}
		
		public static void ShowRequestDialog(string templateName, string[] excludeIds, Action<string, string[]> postedCallback, Action canceledCallback, Action<string> failedCallback)
		{
            RequestTemplate template = CatalogManager.Shared.RequestTemplatesManager.GetRequestTemplate(templateName);
			ShowRequestDialogRoutine(template.Message, excludeIds, postedCallback, canceledCallback, failedCallback);
		}
	}
}
