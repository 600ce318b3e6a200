/*
 * Draws a column of GUI buttons that start Facebook actions: a feed dialog, sharing a fish catch,
 * an Android login, and app request dialogs. The layout uses fixed numbers, and each button's top
 * moves down by its height plus the spacing. Awake stores the component in a static field so
 * getInstance can return it.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using iGUI;
using ZennoNix;
using ZennoNix.Catalog;
using ZennoNix.FBDialogs;
using ZennoNix.UserProfile;
using UnityEngine;
using IxleNor;

public class iGUICode_fbDialogs : MonoBehaviour
{
	public void OnGUI()
	{
		// All buttons are 200 by 30 at x 800, and buttonY grows by 40 after each one, so the six
		// tops are 10, 50, 90, 130, 170 and 210.
		int buttonX = 800;
		int buttonWidth = 200;
		int buttonHeight = 30;
		int buttonY = 10;
		int spacing = 10;
		if (GUI.Button(new Rect((float)buttonX, (float)buttonY, (float)buttonWidth, (float)buttonHeight), "Feed"))
		{
			// Opens a feed dialog with a fixed title and description; all three callbacks, the
			// last of which receives an error string, are empty, so any result is ignored.
			FBFeedDialog.ShowFeedDialog<string>("Name of dialog", "Test post description, Test post description, Test post description", null, delegate
			{
			}, delegate
			{
			}, delegate(string error)
			{
			});
		}
		buttonY += buttonHeight + spacing;
		if (GUI.Button(new Rect((float)buttonX, (float)buttonY, (float)buttonWidth, (float)buttonHeight), "Fish Feed"))
		{
			// Looks up the species by its catalog id and formats a weight of 0.25 through the
			// helper; CatalogManager.Shared must already be initialized, and this class does not
			// initialize it.
			ShareingHelper.ShareBigFish(CatalogManager.Shared.FishSpeciesManager.GetFishSpecies("fish.roach"), iGUIZennoNixHelper.FormatWeightString(0.25f), delegate
			{
			}, delegate
			{
			}, delegate(string error)
			{
			});
		}
		buttonY += buttonHeight + spacing;
		if (GUI.Button(new Rect((float)buttonX, (float)buttonY, (float)buttonWidth, (float)buttonHeight), "FB Login"))
		{
			// The app id comes from the facebook config resource, and the binding is initialized
			// with it before login is called.
			ConfigReader configReader = new ConfigReader("_Configs/facebook");
			FBAndroidBinding.Shared().init(configReader.GetValue("app_id"));
			FBAndroidBinding.Shared().login();
		}
		buttonY += buttonHeight + spacing;
		if (GUI.Button(new Rect((float)buttonX, (float)buttonY, (float)buttonWidth, (float)buttonHeight), "ApprequestTest"))
		{
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			parameters.Add("message", "message");
			FBAndroidBinding.Shared().showDialog("apprequests", parameters);
		}
		buttonY += buttonHeight + spacing;
		if (GUI.Button(new Rect((float)buttonX, (float)buttonY, (float)buttonWidth, (float)buttonHeight), "Apprequest"))
		{
			iGUICode_fbDialogs.LOG.Debug("Apprequest begin");
			Dictionary<string, string> requestParameters = new Dictionary<string, string>();
			requestParameters.Add("message", "check out my cool app");
			// Logging handlers go on the current scene manager's dialog events before the dialog
			// is shown, so this request's completion, non-completion or failure is logged.
			FacebookManager.CurrentSceneManager().dialogCompletedEvent += delegate
			{
				iGUICode_fbDialogs.LOG.Debug("dialogCompletedEvent");
			};
			FacebookManager.CurrentSceneManager().dialogDidNotCompleteEvent += delegate
			{
				iGUICode_fbDialogs.LOG.Debug("dialogDidNotCompleteEvent");
			};
			FacebookManager.CurrentSceneManager().dialogFailedEvent += delegate(string error)
			{
				iGUICode_fbDialogs.LOG.Debug("dialogFailedEvent: " + error);
			};
			iGUICode_fbDialogs.LOG.Debug("Apprequest showDialog");
			FBAndroidBinding.Shared().showDialog("apprequests", requestParameters);
			iGUICode_fbDialogs.LOG.Debug("Apprequest end");
		}
		buttonY += buttonHeight + spacing;
		if (GUI.Button(new Rect((float)buttonX, (float)buttonY, (float)buttonWidth, (float)buttonHeight), "Warning"))
		{
		}
		buttonY += buttonHeight + spacing;
	}

	// Get statics and init
	private void Awake()
	{
		iGUICode_fbDialogs.instance = this;
	}

	public static iGUICode_fbDialogs getInstance()
	{
		return iGUICode_fbDialogs.instance;
	}

	private static log4net.ILog LOG = log4net.LogManager.GetLogger(typeof (iGUICode_fbDialogs));
	/// <summary>
	/// Set in Awake, so getInstance returns null until this component has awoken.
	/// </summary>
	private static iGUICode_fbDialogs instance;

	[HideInInspector]
	public iGUIRoot root1;
}
