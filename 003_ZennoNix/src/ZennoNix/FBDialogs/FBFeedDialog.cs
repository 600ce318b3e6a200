/*
 * Shows a Facebook feed dialog built from a catalog post template and reports its outcome exactly
 * once. The public overloads look up the template by name, optionally fill its Description with
 * one or two format arguments and swap in a given picture. They then call the private overload.
 * That overload assembles the dialog parameters from the facebook and server configs, attaches
 * one-shot handlers to the current scene's FacebookManager events and opens the dialog through the
 * Android binding.
 */
using System;
using System.Collections.Generic;
using ZennoNix.Catalog;
using ZennoNix.Catalog.XMLModel;
using UnityEngine;
using IxleNor;

namespace ZennoNix.FBDialogs
{
	public class FBFeedDialog
	{	
		static void ShowFeedDialog(string name, string caption, string description, string pictureUrl, 
			Action postedCallback, Action canceledCallback, Action<string> failedCallback)
		{
			ConfigReader cfgFB = new ConfigReader("_Configs/facebook");
			ConfigReader cfgSRV = new ConfigReader("_Configs/server");	
			
			Dictionary<string,string> param = new Dictionary<string, string>();
			param.Add("name", name);
			param.Add("show_error", "true");
			param.Add("caption", caption);
			param.Add("description", description);
			param.Add("link", cfgFB.GetValue("fb_url") + cfgFB.GetValue("fb_redirect"));
			// The picture argument is a path relative to the server config's fb_wall_images_url,
			// which it is appended to unchanged.
			param.Add("picture", string.Format("{0}{1}", cfgSRV.GetValue("fb_wall_images_url"), pictureUrl));
			
			// These are declared as null first so releaseEvents can capture the variables and
			// later see the lambdas assigned to them.
			Action dialogCompletedEvent = null;
			Action dialogDidNotCompleteEvent = null;
			Action <string> dialogFailedEvent = null;
			
			Action releaseEvents = () => 
			{
				FacebookManager.CurrentSceneManager().dialogCompletedEvent -= dialogCompletedEvent;
				FacebookManager.CurrentSceneManager().dialogDidNotCompleteEvent -= dialogDidNotCompleteEvent;
				FacebookManager.CurrentSceneManager().dialogFailedEvent -= dialogFailedEvent;
			};
			
			// Each handler detaches all three before calling back, so only the first outcome
			// reaches the caller and none of the handlers fire for later dialogs.
			dialogCompletedEvent = () => 
			{
				releaseEvents();
				
				postedCallback();
			};
			
			dialogDidNotCompleteEvent = () => 
			{
				releaseEvents();
				
				canceledCallback();
			};
			
			dialogFailedEvent = (error) => 
			{
				releaseEvents();
				
				failedCallback(error);
			};
			
			// Handlers are attached before showDialog, so an outcome raised by that call is not
			// missed.
			FacebookManager.CurrentSceneManager().dialogCompletedEvent += dialogCompletedEvent;
			FacebookManager.CurrentSceneManager().dialogDidNotCompleteEvent += dialogDidNotCompleteEvent;
			FacebookManager.CurrentSceneManager().dialogFailedEvent += dialogFailedEvent;
			
			FBAndroidBinding.Shared().showDialog("feed", param);
		}
		
		public static void ShowFeedDialog(string templateName, 
			Action postedCallback, Action canceledCallback, Action<string> failedCallback)
		{
			PostTemplate template = CatalogManager.Shared.PostTemplatesManager.GetPostTemplate(templateName);
			
			ShowFeedDialog(template.Name, template.Caption, template.Description, template.Image, 
								postedCallback, canceledCallback, failedCallback);
		}
		
		public static void ShowFeedDialog<TDescription>(string templateName, TDescription description, Asset picture, 
			Action postedCallback, Action canceledCallback, Action<string> failedCallback)
		{
			PostTemplate template = CatalogManager.Shared.PostTemplatesManager.GetPostTemplate(templateName);
			
			// Description is a format string: "Reached level {0}" with 7 gives "Reached level 7".
			// A null picture keeps the template's own image.
			ShowFeedDialog(template.Name, template.Caption, string.Format(template.Description, description), 
							picture == null ? template.Image : picture.Path, postedCallback, canceledCallback, failedCallback);
		}
		
		public static void ShowFeedDialog<TDescription1, TDescription2>(string templateName, TDescription1 description1, TDescription2 description2, Asset picture, 
			Action postedCallback, Action canceledCallback, Action<string> failedCallback)
		{
			PostTemplate template = CatalogManager.Shared.PostTemplatesManager.GetPostTemplate(templateName);
			
			ShowFeedDialog(template.Name, template.Caption, string.Format(template.Description, description1, description2), picture == null ? template.Image : picture.Path, 
							postedCallback, canceledCallback, failedCallback);
		}
	}
}
