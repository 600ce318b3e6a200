/*
 * Builds and controls the lottery prize popup on behalf of LotteryLogicHelper. ShowLotteryPrize
 * creates the popup inside the dialog display's container and fills in the day number and reward.
 * It forwards the popup's Dismissed and ShareButtonClicked events to the caller's actions and
 * shows it. The popup instance then comes back to HideLotteryPrize, DisableLotteryPrize and
 * EnableLotteryPrize.
 */
using UnityEngine;
using System;
using iGUI;
using ZennoNix.Common;
using ZennoNix.Catalog;
using ZennoNix.UserProfile.JSONModel;
using IxleNor;
using ZennoNix.UserProfile;
using ZennoNix.UserSession;
using ZennoNix.Quests;
namespace ZennoNix
{
	public class LotteryGUIDirector
	{
		private IDialogDisplay m_dialogDisplay;
		/// <summary>
		/// Public so that LotteryLogicHelper can show the sharing-failed alert directly.
		/// </summary>
		public MessagesGUIContainer m_messagesGUI;
		
		
		public LotteryGUIDirector(IDialogDisplay dialogDisplay, MessagesGUIContainer messagesGUI)
		{	
			// messagesGUI is not checked here, yet ShowNotFBAlert and the sharing error path both
			// use it.
			IxleNor.Debug.Assert(dialogDisplay != null);
			m_dialogDisplay = dialogDisplay;
			m_messagesGUI = messagesGUI;
		}
		
		
		public void ShowLotteryPrize(Int32 daysNumber, Reward reward, Action<IDialog> dismissed, Action<IDialog> prizeShared)
		{
			SmartPrefab<iGUISmartPrefab_LotteryPopup> lotteryPopup;
			lotteryPopup = SmartPrefab<iGUISmartPrefab_LotteryPopup>.Create(m_dialogDisplay.GetContainerToDisplay());
			lotteryPopup.Script.SetDaysNumber(daysNumber);
			lotteryPopup.Script.SetPrize(reward);
			
			// The sender handed to these actions is the popup, which callers later pass to the
			// hide, disable and enable methods.
			lotteryPopup.Script.Dismissed += (sender) => { dismissed(sender); };
			lotteryPopup.Script.ShareButtonClicked += (sender) => { prizeShared(sender); };
			
			m_dialogDisplay.ShowPopup(lotteryPopup.Script);
		}

		public void HideLotteryPrize(IDialog prizeScreen)
		{
			IxleNor.Debug.Assert(prizeScreen != null);
			m_dialogDisplay.HideDialog(prizeScreen);
			// Besides hiding it, the root element is detached from its parent, so each
			// ShowLotteryPrize call works with a newly created popup.
			prizeScreen.GetRootElement().RemoveFromParent();
			prizeScreen = null;
		}
		
		public void DisableLotteryPrize(IDialog prizeScreen)
		{
			IxleNor.Debug.Assert(prizeScreen != null);
			// The passive flag on the root element is how the popup is held inactive while a share
			// is in progress; EnableLotteryPrize reverses it.
			prizeScreen.GetRootElement().passive = true;
		}

		
		public void EnableLotteryPrize(IDialog prizeScreen)
		{
			IxleNor.Debug.Assert(prizeScreen != null);
			prizeScreen.GetRootElement().passive = false;
		}


		public void ShowNotFBAlert()
		{
			m_messagesGUI.ShowFacebookRequiredDialog();
		}
	}
}
