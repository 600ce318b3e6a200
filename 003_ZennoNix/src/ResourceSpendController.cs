/*
 * Checks stamina and energy spending against the user profile, and shows alerts or purchase
 * screens when the player runs short. Init must run before any Handle method, because those
 * methods use the message container and the two show-screen actions that Init stores. The Spend
 * methods go through the Check methods, which show an alert on a shortfall, so a failed spend
 * changes nothing.
 */
using UnityEngine;
using System;
using ZennoNix;
using ZennoNix.Common;

public class ResourceSpendController : GameObjectSceneSingleton<ResourceSpendController>
{
	private MessagesGUIContainer m_messagesGUI;
	
	private Action m_showAddMoreCoins;
	private Action m_showAddMoreMoney;
	
    protected override void InitSingletonInstance()
    {
    }		
	
	public void Init(MessagesGUIContainer messagesGUI, Action showAddMoreCoins, Action showAddMoreMoney)
	{
		m_messagesGUI = messagesGUI;
		m_showAddMoreCoins = showAddMoreCoins;
		m_showAddMoreMoney = showAddMoreMoney;
	}
	
	/// <summary>
	/// Example: with 5 stamina and an amount of 7, CanSpendStamina returns false, the
	/// out-of-stamina alert is shown and false is returned.
	/// </summary>
	public bool CheckCanSpendStamina(int amount)
	{
		if(CanSpendStamina(amount))
		{
			return true;
		}
		
		HandleNotEnoughStamina();
        return false;
	}
	
	public bool CheckCanSpendEnergy(int amount)
	{
		if(CanSpendEnergy(amount))
		{
			return true;
		}
		
		HandleNotEnoughEnergy();
        return false;
	}
	
	public void SpendStamina(int amount)
	{
		if(CheckCanSpendStamina(amount))
		{
			// The negated amount lowers stamina by exactly the amount that was just checked.
			GameObjectGameSingleton<UserProfileManager>.GetInstance().Resource.ChangeStamina(-amount);
		}
	}
	
	public void SpendEnergy(int amount)
	{
		if(CheckCanSpendEnergy(amount))
		{
			GameObjectGameSingleton<UserProfileManager>.GetInstance().Resource.ChangeEnergy(-amount);
		}
	}
	
	public bool CanSpendStamina(int amount)
	{
		// An equal count passes, so spending all remaining stamina is allowed.
		return GameObjectGameSingleton<UserProfileManager>.GetInstance().Resource.GetCurrentStamina() >= amount;		
	}
	
	public bool CanSpendEnergy(int amount)
	{
		return GameObjectGameSingleton<UserProfileManager>.GetInstance().Resource.GetCurrentEnergy() >= amount;				
	}
	
	public void HandleNotEnoughStamina()
	{
		m_messagesGUI.ShowAlert(Localization.Translate("IDS_OUT_OF_STAMINA"));
	}
	
	public void HandleNotEnoughEnergy()
	{
		m_messagesGUI.ShowAlert(Localization.Translate("IDS_OUT_OF_ENERGY"));
	}
	
	public void HandleNotEnoughCoins(bool shouldAsk)
	{
		HandleNotEnoughCoins(shouldAsk, null);
	}
	
	/// <summary>
	/// With shouldAsk set, the player first sees a two-button alert. Otherwise the add-coins screen
	/// opens at once and agreedCallback is never called.
	/// </summary>
	public void HandleNotEnoughCoins(bool shouldAsk, Action agreedCallback)
	{
		IxleNor.Debug.Assert(m_showAddMoreCoins != null, "Add more coins controller not set.");
		
		if(shouldAsk)
		{			
			string[] buttonsTitles = new string[]{
				Localization.Translate("IDS_GET_COINS"),
				Localization.Translate("IDS_NOT_NOW")
			};
			
			m_messagesGUI.ShowAlert(Localization.Translate("IDS_NO_ENOUGH_COINS"), buttonsTitles, delegate(int buttonNumber) { 
				// Index 0 is the get-coins title from buttonsTitles. Choosing not now, index 1,
				// closes the alert with no action.
				if(buttonNumber == 0) 
				{ 
					m_showAddMoreCoins();
					
					if(agreedCallback != null)
					{
						agreedCallback();
					}
				}
			});
		}
		else
		{
			m_showAddMoreCoins();
		}
	}
	
	public void HandleNotEnoughMoney(bool shouldAsk)
	{
		HandleNotEnoughMoney(shouldAsk, null);
	}
	
	/// <summary>
	/// Follows the same steps as the coin flow, but uses the add-money action set in Init.
	/// </summary>
	public void HandleNotEnoughMoney(bool shouldAsk, Action agreedCallback)
	{
		IxleNor.Debug.Assert(m_showAddMoreMoney != null, "Add more money controller not set.");
		
		if(shouldAsk)
		{
			string[] buttonsTitles = new string[]{
				Localization.Translate("IDS_GET_MONEY"),
				Localization.Translate("IDS_NOT_NOW")
			};
			
			m_messagesGUI.ShowAlert(Localization.Translate("IDS_NO_ENOUGH_MONEY"), buttonsTitles, delegate(int buttonNumber) { 
				if(buttonNumber == 0) 
				{ 
					m_showAddMoreMoney();
					
					if(agreedCallback != null)
					{
						agreedCallback();
					}
				}
			});
		}
		else
		{
			m_showAddMoreMoney();
		}
	}
}
