/*
 * Fills a reward container with one prize tile per positive stat (coins, money, experience,
 * reputation, energy, stamina), then one per inventory pack and one per fish species, in that
 * order. The tiles are created inside rewardContainer, their widths are summed, and if the sum
 * exceeds the container's width, the container and the surrounding screen panel are both widened
 * by the overflow.
 */
using System;
using System.Collections.Generic;
using iGUI;
using IxleNor;
using ZennoNix.Catalog;

namespace ZennoNix.Common
{
	public abstract class RewardGUIHelper
	{
		protected RewardGUIHelper()
		{
		}
		
		public static void SetReward(ZennoNix.Catalog.Reward reward, iGUIPanel screen, iGUIContainer rewardContainer)
		{
			// Holds the created tiles as object, and each one is cast back to its prefab type when
			// the widths are summed.
			var rewards = new List<object> ();
			float  containerWidth = rewardContainer.rect.width;
			// A stat of zero or less gets no tile.
			if (reward.XmlModel.Coins > 0)
			{
				SmartPrefab<iGUISmartPrefab_PrizeBigObject> bonuseCoins = SmartPrefab<iGUISmartPrefab_PrizeBigObject>.Create (rewardContainer); 
				bonuseCoins.Script.SetCoins (reward.XmlModel.Coins);
				rewards.Add (bonuseCoins);
			}
			if (reward.XmlModel.Money > 0)
			{
				SmartPrefab<iGUISmartPrefab_PrizeBigObject> bonuseMoney = SmartPrefab<iGUISmartPrefab_PrizeBigObject>.Create (rewardContainer); 
				bonuseMoney.Script.SetMoney (reward.XmlModel.Money);
				rewards.Add (bonuseMoney);
			}
			if (reward.XmlModel.Expirience > 0)
			{
				SmartPrefab<iGUISmartPrefab_PrizeBigObject> bonuseExperience = SmartPrefab<iGUISmartPrefab_PrizeBigObject>.Create (rewardContainer); 
				bonuseExperience.Script.SetExpirience (reward.XmlModel.Expirience);
				rewards.Add (bonuseExperience);
			}
			if (reward.XmlModel.Reputation > 0)
			{
				SmartPrefab<iGUISmartPrefab_PrizeBigObject> bonuseReputeaion = SmartPrefab<iGUISmartPrefab_PrizeBigObject>.Create (rewardContainer); 
				bonuseReputeaion.Script.SetReputation (reward.XmlModel.Reputation);
				rewards.Add (bonuseReputeaion);
			}
			if (reward.XmlModel.Energy > 0)
			{
				SmartPrefab<iGUISmartPrefab_PrizeBigObject> bonuseEnergy = SmartPrefab<iGUISmartPrefab_PrizeBigObject>.Create (rewardContainer); 
				bonuseEnergy.Script.SetEnergy (reward.XmlModel.Energy);
				rewards.Add (bonuseEnergy);
			}
			if (reward.XmlModel.Stamina > 0)
			{
				SmartPrefab<iGUISmartPrefab_PrizeBigObject> bonuseStamina = SmartPrefab<iGUISmartPrefab_PrizeBigObject>.Create (rewardContainer); 
				bonuseStamina.Script.SetStamina (reward.XmlModel.Stamina);
				rewards.Add (bonuseStamina);
			}
			foreach (ItemsPack item in reward.InventoryItems)
			{
				SmartPrefab<iGUISmartPrefab_PrizeBigObject> bonusItem = SmartPrefab<iGUISmartPrefab_PrizeBigObject>.Create (rewardContainer);
				// A pack gives one tile showing its count and the item image, not one tile per
				// unit.
				bonusItem.Script.SetInventory (item.Count, item.Item.Image);
				rewards.Add (bonusItem);
			}
			foreach (FishSpecies fish in reward.FishSpecies)
			{
				SmartPrefab<iGUISmartPrefab_PrizeBigObject> bonusfish = SmartPrefab<iGUISmartPrefab_PrizeBigObject>.Create (rewardContainer);
				bonusfish.Script.SetFishSpecies (fish.XmlModel.Image);
				rewards.Add (bonusfish);
			}
			float totalWidth = 0;
			rewards.ForEach(obj => totalWidth+=((SmartPrefab<iGUISmartPrefab_PrizeBigObject>)obj).GuiElement.rect.width);
			// Example: a container 300 wide with three tiles of 120 gives 360, so deltaX is 60;
			// the screen grows by 60 and the container becomes 360. A container that is already
			// wide enough is never narrowed.
			float deltaX = totalWidth - containerWidth;
			if (deltaX > 0)
			{
				float width = screen.rect.width + deltaX;
				screen.setWidth ( width);
				rewardContainer.setWidth (totalWidth);
			}
		}
	}
}
