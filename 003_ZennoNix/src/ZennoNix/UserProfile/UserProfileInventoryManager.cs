/*
 * Manages a player profile's inventory: repair and sale prices, buying and granting items,
 * rewards, equipping, breaking, repairing, selling and consuming. Purchases check funds through
 * UserProfileResourcesHelper, change a Profile collection, deduct the cost and raise a
 * GameEventsManager event. Every change then notifies the owning UserProfileManager, either
 * through one UpdateProfile call or inside a BeginUpdate/EndUpdate bracket that groups several
 * steps. Ordinary items, single fish and large fish stocks are kept in three separate Profile
 * collections. Profile must be assigned before any method that reads it is called.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using ZennoNix;
using ZennoNix.Common;
using ZennoNix.Catalog;
using ZennoNix.Catalog.XMLModel;
using FishSpecies = ZennoNix.Catalog.FishSpecies;
using Loot = ZennoNix.Catalog.Loot;
using LootsCollection = ZennoNix.Catalog.LootsCollection;
using Reward = ZennoNix.Catalog.Reward;
using log4net;
using IxleNor;
using UnityEngine;
using iGUI;
using Debug = IxleNor.Debug;

namespace ZennoNix.UserProfile
{
	public class UserProfileInventoryManager
	{
		#region Private members

		/// <summary>
		/// Owning manager, used to publish changes. Its BeginUpdate/EndUpdate pairs enclose nested
		/// calls that also call UpdateProfile.
		/// </summary>
		private UserProfileManager m_manager;

		#endregion

		public UserProfileInventoryManager(UserProfileManager manager)
		{
			m_manager = manager;
		}

		private static readonly ILog LOG = LogManager.GetLogger(typeof(UserProfileInventoryManager));

		#region Public members

		public UPProfile Profile { get; set; }
		#endregion
		#region Prices and keeping the bulk

		/// <summary>
		/// A coin cost takes precedence over a money cost. A money cost is converted to coins
		/// first, so the currency returned is Coins in every branch. The result is rounded up: a
		/// cost of 10 coins at a rate of 0.25 gives 2.5, which becomes 3. An item with neither cost
		/// is repaired for 0.
		/// </summary>
		public void GetFixPrice(UPBaseItem item, out int price, out Currency currency) 
		{
			Cost cost = item.BaseItemType.Cost.XmlModel;

			if(cost.Coins > 0)
			{
				price = Mathf.CeilToInt(cost.Coins * ProfileManagerConstants.FixItemCostRate);
				currency = Currency.Coins;
			}
			else if(cost.Money > 0)
			{
				price = Mathf.CeilToInt(cost.Money * ProfileManagerConstants.MoneyToCoinsConversionRate * ProfileManagerConstants.FixItemCostRate);
				currency = Currency.Coins;
			}
			else
			{
				price = 0;
				currency = Currency.Coins;
			}
		}

		/// <summary>
		/// Multiplies the base cost by up to three factors and rounds down. The first is the sell
		/// rate, or the broken-item rate if the item is broken. The second is count divided by pack
		/// size, for countable items only. The third is remaining charge divided by maximum charge,
		/// capped at 1, for chargeable items only. Example: 100 coins at rate 0.5, count 5 of pack
		/// 10, charge 30 of 60 gives floor(100·0.5·0.5·0.5) = 12. For non-countable items count has
		/// no effect.
		/// </summary>
		public void GetSellPrice(UPBaseItem item, int count, out int price, out Currency currency) 
		{
			float brokenItemCostMultiplier = ProfileManagerConstants.SellItemCostRate;

			IUPBrokenableItem brokenableItem = item as IUPBrokenableItem;
			if (brokenableItem != null && brokenableItem.Broken)
			{
				brokenItemCostMultiplier = ProfileManagerConstants.SellBrokenItemCostRate;
			}

			float countableItemCoefficient = 1.0f;

			IUPCountableItem countableItem = item as IUPCountableItem;
			if(countableItem != null)
			{
				countableItemCoefficient = (float)count / (float)countableItem.CountableType.PackSize;
			}

			float chargableItemCoefficient = 1.0f;

			IUPChargableItem chargableItem = item as IUPChargableItem;
			if(chargableItem != null)
			{
				chargableItemCoefficient = Mathf.Min((float) chargableItem.Charge / (float) chargableItem.ChargableType.MaxCharge, 1.0f);
			}

			Cost cost = item.BaseItemType.Cost.XmlModel;
			if(cost.Coins > 0)
			{
				price = (int) Math.Floor(cost.Coins * brokenItemCostMultiplier * countableItemCoefficient * chargableItemCoefficient);
				currency = Currency.Coins;
			}
			else if(cost.Money > 0)
			{
				price = (int) Math.Floor(cost.Money * ProfileManagerConstants.MoneyToCoinsConversionRate * brokenItemCostMultiplier * countableItemCoefficient * chargableItemCoefficient);
				currency = Currency.Coins;
			}
			else 
			{
				price = 0;
				currency = Currency.Coins;
			}
		}

		public bool IsItemEquipped(IUPEquippableItem item)
		{
			return Profile.EquippedItems.IsItemEquipped(item);
		}

		/// <summary>
		/// The helper's fractional price is rounded down. The price depends on species, weight and
		/// whether the fish has roe.
		/// </summary>
		public void GetSellPrice(UPFish fish, out int price, out Currency currency)
		{
			price = Mathf.FloorToInt(MiscLogicHelper.GetFishSellPrice(fish.Species, fish.Weight, fish.Roe));
			currency = Currency.Coins;
		}

		/// <summary>
		/// The currency comes from the helper, unlike the other price methods, which always return
		/// Coins. The warning is logged on every call.
		/// </summary>
		public void GetSellPrice(UPLargeStockOfFishes fishStock, int count, out int price, out Currency currency)
		{
			LOG.Warn("TODO: implement fish collections bonus for selling stocks");

			float tmpPrice;
			MiscLogicHelper.GetFishStockPrice(fishStock.Species, false, count, out tmpPrice, out currency);
			price = Mathf.FloorToInt(tmpPrice);
		}

		/// <summary>
		/// Matches the catalog type by reference, scanning all profile items.
		/// </summary>
		public bool HaveItemOfType(BaseInventoryItem itemType)
		{
			UPBaseItem foundItem = Profile.Items.Objects.FirstOrDefault ((UPBaseItem inventoryItem) => {
				return inventoryItem.BaseItemType == itemType;
			});

			return (foundItem != null);
		}

		/// <summary>
		/// Requires an exact runtime type match, so an item whose type derives from T does not
		/// count.
		/// </summary>
		public bool HaveItemOfClass<T>() where T : BaseInventoryItem
		{
			UPBaseItem foundItem = Profile.Items.Objects.FirstOrDefault ((UPBaseItem inventoryItem) => {
				return inventoryItem.BaseItemType.GetType() == typeof(T);
			});

			return (foundItem != null);
		}
		
		/// <summary>
		/// A food is offered if at least one of its unlock variants passes for this profile. If no
		/// variant result passes, including when the result array is empty, the food is left out.
		/// </summary>
		public Food[] UnlockedFoodItemsToBuy()
		{
			var result = new List<Food>();
			
			var allFood = CatalogManager.Shared.InventoryManager.GetAllFoods();
			foreach(var food in allFood)
			{
				var checkResults = UnlockConditionChecker.CheckUnlockCondition(food.UnlockConditionVariants, Profile);
				var haveCorrectVariant = Array.Exists(checkResults, (UnlockConditionCheckingResult obj) => obj.Result);
				if(haveCorrectVariant)
					result.Add(food);
			}
			
			return result.ToArray();
		}
		
		public bool HaveFishInInventory(FishSpecies specie)
		{
			return (GetFishFromInventory(specie) != null);
		}
		
		/// <summary>
		/// Reads the fish list from the singleton manager's current profile, not from the Profile
		/// property. The two can differ if Profile was assigned another object. Returns the first
		/// fish of the species, or null.
		/// </summary>
		public UPFish GetFishFromInventory(FishSpecies specie)
		{
			return GameObjectGameSingleton<UserProfileManager>.GetInstance().GetProfile().Profile.Fishes.Objects.FirstOrDefault (x => x.Species == specie);
		}
		
		/// <summary>
		/// Returns the first collection that contains the loot. The assertion flags a loot that
		/// belongs to no collection, in which case FirstOrDefault yields null.
		/// </summary>
		public LootsCollection GetCollectionOfLoot(Loot loot)
		{
			LootsCollection[] allCollections = CatalogManager.Shared.LootsCollectionsManager.GetAllLootsCollections();
			
			LootsCollection collection = allCollections.FirstOrDefault(x => x.Loots.Contains(loot));
			
			Debug.Assert(collection != null, "Loot is not contained in any collection", "loot:{0}", loot);
			
			return collection;
		}
		
		#endregion

		#region Buy & Add items to user profile

		/// <summary>
		/// Order: verify funds for one unit, add the item, deduct the cost, raise the event, then
		/// publish.
		/// </summary>
		private void BuyBaseItem(UPBaseItem item) 
		{
			LOG.DebugFormat("Buying base item: {0}", item);

			UserProfileResourcesHelper.AssertHaveEnoughMoneyOrCoins(Profile, item.BaseItemType.Cost.XmlModel, 1);

			Profile.Items.AddObject(item);

			UserProfileResourcesHelper.DeductCost(Profile, item.BaseItemType.Cost.XmlModel, 1);
			
			GameEventsManager.SharedInstance.OnInventoryWasBought(item);

			m_manager.UpdateProfile();
		}

		/// <summary>
		/// Charges per pack. An amount of 20 with pack size 10 gives 2 packs. The assertion rejects
		/// partial packs, and CeilToInt would charge a partial pack as a whole one. The bracket
		/// collapses the UpdateProfile call inside AddBaseCountableItem and the deduction into one
		/// grouped update.
		/// </summary>
		private void BuyBaseCountableItem(UPBaseItem item)
		{
			IUPCountableItem countableItem = item as IUPCountableItem;
			Debug.Assert(countableItem != null, "Item is not IUPCountableItem", "Item: {0}", item);

			float packs = (float) countableItem.Amount / (float) countableItem.CountableType.PackSize;

			LOG.DebugFormat("Buying countable item: {0}, {1}x{2} packs", item, packs, countableItem.CountableType.PackSize);

			Debug.Assert((int) packs == packs, "Trying to buy not full pack of items");

			UserProfileResourcesHelper.AssertHaveEnoughMoneyOrCoins(Profile, item.BaseItemType.Cost.XmlModel, Mathf.CeilToInt(packs));

			m_manager.BeginUpdate();

			AddBaseCountableItem(item);

			UserProfileResourcesHelper.DeductCost(Profile, item.BaseItemType.Cost.XmlModel, Mathf.CeilToInt(packs));

			GameEventsManager.SharedInstance.OnInventoryWasBought(item);

			m_manager.EndUpdate();
		}

		/// <summary>
		/// Keeps one stack per catalog type. When a stack already exists, its Amount grows and the
		/// passed object is not stored. Otherwise the passed object itself becomes the stack.
		/// </summary>
		private void AddBaseCountableItem(UPBaseItem item) 
		{
			IUPCountableItem countableItem = item as IUPCountableItem;
			Debug.Assert(countableItem != null, "Item is not IUPCountableItem", "Item: {0}", item);

			UPBaseItem existingItem = Profile.Items.Objects.FirstOrDefault((UPBaseItem x) => {
				return x.BaseItemType == item.BaseItemType;
			});

			if(existingItem == null)
			{
				Profile.Items.AddObject(item);
			}
			else
			{
				LOG.DebugFormat("Adding amount to existing item");

				IUPCountableItem existinfCountedItem = existingItem as IUPCountableItem;
				Debug.Assert(existinfCountedItem != null, "Existing item is not IUPCountableItem", "item: {0}, existing item:{1}", item, existingItem);

				existinfCountedItem.Amount += countableItem.Amount;
			}

			m_manager.UpdateProfile();
		}

		public void BuyItem(Rod rod)
		{
			BuyBaseItem(new UPRod(rod));
		}
		
		public void BuyItem(ReelAndLine reelAndLine)
		{
			BuyBaseItem(new UPReelAndLine(reelAndLine));
		}
		/// <summary>
		/// Lure, fish food, food and drink take an item count. Baits take packs, converted to an
		/// item count here: 3 packs of size 10 make 30.
		/// </summary>
		public void BuyItem(Lure lure, int amount)
		{
			BuyBaseCountableItem(new UPLure(lure, amount));
		}
		public void BuyItem(Baits baits, int packs)
		{
			BuyBaseCountableItem(new UPBaits(baits, packs * baits.PackSize));
		}
		public void BuyItem(FishFinder fishFinder)
		{
			BuyBaseItem(new UPFishFinder(fishFinder));
		}
		public void BuyItem(FishFood fishFood, int amount)
		{
			BuyBaseCountableItem(new UPFishFood(fishFood, amount));
		}
		public void BuyItem(Food food, int amount)
		{
			BuyBaseCountableItem(new UPFood(food, amount));
		}
		public void BuyItem(Drink drink, int amount)
		{
			BuyBaseCountableItem(new UPDrink(drink, amount));
		}
		/// <summary>
		/// Transport, support and clothes may be owned once each. The assertion checks this before
		/// charging.
		/// </summary>
		public void BuyItem(Transport transport)
		{
			Debug.Assert(!HaveItemOfType(transport), "Can own only 1 item of this type", "item:{0}", transport);

			BuyBaseItem(new UPTransport(transport));
		}
		public void BuyItem(Support support)
		{
			Debug.Assert(!HaveItemOfType(support), "Can own only 1 item of this type", "item:{0}", support);

			BuyBaseItem(new UPSupport(support));
		}
		public void BuyItem(Cloth clothes)
		{
			Debug.Assert(!HaveItemOfType(clothes), "Can own only 1 item of this type", "item:{0}", clothes);

			BuyBaseItem(new UPCloth(clothes));
		}

		/// <summary>
		/// A bought fish always has roe and the species' mean weight. The price comes from the
		/// species' buying price, for one unit.
		/// </summary>
		public void BuyItem(FishSpecies specie)
		{
			UserProfileResourcesHelper.AssertHaveEnoughMoneyOrCoins(Profile, specie.XmlModel.BuyingPrice.Cost, 1);

			UPFish addedFish = new UPFish(specie);
			addedFish.Roe = true;
			addedFish.Weight = MiscLogicHelper.GetSpecieMeanWeight(specie);
			Profile.Fishes.AddObject(addedFish);
			
			UserProfileResourcesHelper.DeductCost(Profile, specie.XmlModel.BuyingPrice.Cost, 1);
			
			GameEventsManager.SharedInstance.OnFishSpeciesWasBought(specie);

			m_manager.UpdateProfile();
		}

		/// <summary>
		/// Free counterpart of buying a species: the same fish, but no cost check, no deduction and
		/// no event.
		/// </summary>
		public void AddItem(FishSpecies specie)
		{
			LOG.DebugFormat("Adding FishSpecies item: {0}", specie);

			UPFish addedFish = new UPFish(specie);
			addedFish.Roe = true;
			addedFish.Weight = MiscLogicHelper.GetSpecieMeanWeight(specie);

			Profile.Fishes.AddObject(addedFish);

			m_manager.UpdateProfile();
		}

		public void AddItem(UPLargeStockOfFishes fishStock)
		{
			LOG.DebugFormat("Adding fish stock item: {0}", fishStock);

			Profile.LargeStockOfFishes.AddObject(fishStock);

			m_manager.UpdateProfile();
		}

		/// <summary>
		/// For countable types, count becomes the Amount of a single stack, merged into any
		/// existing one. For other types, count separate instances are added, so a count of 0 adds
		/// nothing. The bracket makes the whole grant publish as one update.
		/// </summary>
		public void AddItem(BaseInventoryItem item, int count)
		{
			LOG.DebugFormat("Adding base item: {0} x {1}", item, count);

			UPBaseItem newItem = UPBaseItem.CreateNewItem(item);

			m_manager.BeginUpdate();

			if(newItem is IUPCountableItem)
			{
				((IUPCountableItem)newItem).Amount = count;
				AddBaseCountableItem(newItem);
			}
			else 
			{
				for(int i = 0; i < count; i++)
				{
					Profile.Items.AddObject(UPBaseItem.CreateNewItem(item));
				}
			}
			m_manager.EndUpdate();
		}

		/// <summary>
		/// Returns whether the added experience completed a cycle, as reported by the resource
		/// manager. The reputation event fires only for a positive reputation gain and carries the
		/// new total.
		/// </summary>
		public bool ReceiveReward(Reward reward)
		{
			Profile.Coins+= reward.XmlModel.Coins;
			bool cyclePassed = GameObjectGameSingleton<UserProfileManager>.GetInstance().Resource.AddExperience(reward.XmlModel.Expirience);
			Profile.Money += reward.XmlModel.Money;
			Profile.Reputation += reward.XmlModel.Reputation;
			if(reward.XmlModel.Reputation > 0)
				GameEventsManager.SharedInstance.OnReputationWasRised(Profile.Reputation);
			// Energy and stamina go through the singleton manager's resources rather than
			// m_manager.
			GameObjectGameSingleton<UserProfileManager>.GetInstance().Resource.ChangeEnergy(reward.XmlModel.Energy);
			GameObjectGameSingleton<UserProfileManager>.GetInstance().Resource.ChangeStamina(reward.XmlModel.Stamina);
			foreach(var item in reward.InventoryItems)
			{
				AddItem(item.Item, item.Count);
				
				// This extra instance is only used for the type test and is never added to the
				// profile.
				UPBaseItem createdItem = UPBaseItem.CreateNewItem(item.Item);
				if(createdItem is UPTournamentInvitation)
				{
					GameEventsManager.SharedInstance.OnInvitationWasReceived(item.Item as TournamentInvitation);
				}
			}
			foreach(var specie in reward.FishSpecies)
			{
				UPFish item = new UPFish(specie);
				item.Roe = true;
				// Reward fish get scale × shape as their weight, unlike the mean weight used by
				// BuyItem and AddItem. No UpdateProfile follows these additions.
				item.Weight = specie.XmlModel.WeightDistribution.Scale * specie.XmlModel.WeightDistribution.Shape;
				Profile.Fishes.AddObject(item);
			}
			
			return cyclePassed;
		}
		#endregion

		#region Equipping

		/// <summary>
		/// Each item kind fills its own slot, replacing whatever was there. Baits and lure are
		/// mutually exclusive, so equipping one clears the other. Broken items are asserted against
		/// before any slot changes.
		/// </summary>
		public void EquipItem(IUPEquippableItem item)
		{
			if (item is IUPBrokenableItem) 
			{
				bool broken = (item as IUPBrokenableItem).Broken;
				Debug.Assert(!broken, "Can not equip broken item", "item: {0}", item);
			}

			if (item is UPRod) 
			{
				Profile.EquippedItems.Rod = item as UPRod;
			}
			else if (item is UPBaits) 
			{
				Profile.EquippedItems.Baits = item as UPBaits;
				Profile.EquippedItems.Lure = null;
			}
			else if (item is UPLure) 
			{
				Profile.EquippedItems.Lure = item as UPLure;
				Profile.EquippedItems.Baits = null;
			}
			else if (item is UPReelAndLine) 
			{
				Profile.EquippedItems.Reel = item as UPReelAndLine;
			}
			else if (item is UPFishFinder) 
			{
				Profile.EquippedItems.FishFinder = item as UPFishFinder;
			}
			else 
			{
				Debug.Assert(false, "Unhandled equippable item", "item: {0}", item);
			}

			m_manager.UpdateProfile();
		}

		/// <summary>
		/// Does nothing, and publishes nothing, when the item is not currently equipped.
		/// </summary>
		public void UnequipItem(IUPEquippableItem item)
		{
			if (Profile.EquippedItems.IsItemEquipped(item)) 
			{
				if (item is UPRod) 
				{
					Profile.EquippedItems.Rod = null;
				}
				else if (item is UPBaits) 
				{
					Profile.EquippedItems.Baits = null;
				}
				else if (item is UPLure) 
				{
					Profile.EquippedItems.Lure = null;
				}
				else if (item is UPReelAndLine) 
				{
					Profile.EquippedItems.Reel = null;
				}
				else if (item is UPFishFinder) 
				{
					Profile.EquippedItems.FishFinder = null;
				}
				else 
				{
					Debug.Assert(false, "Unhandled equippable item", "item:{0}", item);
				}

				m_manager.UpdateProfile();
			}
		}

		#endregion

		#region Fixing, breaking & Selling items from user profile

		/// <summary>
		/// Items that cannot break are ignored silently. The price comes from GetFixPrice, so it is
		/// always charged in coins.
		/// </summary>
		public void FixItem(UPBaseItem item)
		{
			IUPBrokenableItem brokenableItem = item as IUPBrokenableItem;
			if (brokenableItem != null) 
			{
				Debug.Assert(brokenableItem.Broken, "Item is not broken", "item: {0}", item);

				int price;
				Currency currency;
				GetFixPrice(item, out price, out currency);

				UserProfileResourcesHelper.AssertHaveEnoughMoneyOrCoins(Profile, price, currency);
				UserProfileResourcesHelper.DeductCost(Profile, price, currency);

				brokenableItem.Broken = false;

				GameEventsManager.SharedInstance.OnItemWasFixed();

				m_manager.UpdateProfile();
			}
		}

		/// <summary>
		/// The item is unequipped before it is marked broken. Both steps share one update bracket.
		/// </summary>
		public void BreakItem(UPBaseItem item)
		{
			IUPBrokenableItem brokenableItem = item as IUPBrokenableItem;
			if (brokenableItem != null) 
			{
				m_manager.BeginUpdate();

				Debug.Assert(!brokenableItem.Broken, "Item is already broken", "item: {0}", item);

				if (item is IUPEquippableItem) 
				{
					UnequipItem((IUPEquippableItem) item);
				}

				brokenableItem.Broken = true;

				m_manager.EndUpdate();
			}
		}

		/// <summary>
		/// Always sells one unit. Equipped items are unequipped before removal so no slot keeps a
		/// reference to a removed item. The sale is credited before the item is removed.
		/// </summary>
		private void SellBaseItem(UPBaseItem item) 
		{
			m_manager.BeginUpdate();

			int price;
			Currency currency;
			GetSellPrice(item, 1, out price, out currency);

			UserProfileResourcesHelper.AppendCost(Profile, price, currency);

			if (item is IUPEquippableItem) 
			{
				UnequipItem((IUPEquippableItem) item);
			}
		
			Profile.Items.RemoveObject(item);
			
			GameEventsManager.SharedInstance.OnInventoryWasSold(item);

			m_manager.EndUpdate();
		}

		/// <summary>
		/// Non-countable items are ignored here. The price covers only the sold count. The stack is
		/// unequipped and removed only when its Amount reaches 0; a partial sale keeps it. The sold
		/// event fires in both cases.
		/// </summary>
		private void SellCountableItem(UPBaseItem item, int count)
		{
			IUPCountableItem countableItem = item as IUPCountableItem;
			if (countableItem != null)
			{
				m_manager.BeginUpdate();

				Debug.Assert(count <= countableItem.Amount, "Not enough items to sell", "have:{0} selling:{1}", countableItem.Amount, count);

				int price;
				Currency currency;
				GetSellPrice(item, count, out price, out currency);
				
				UserProfileResourcesHelper.AppendCost(Profile, price, currency);

				countableItem.Amount -= count;
				
				if(countableItem.Amount == 0) 
				{
					if (item is IUPEquippableItem) 
					{
						UnequipItem((IUPEquippableItem) item);
					}

					Profile.Items.RemoveObject(item);
				}
				
				GameEventsManager.SharedInstance.OnInventoryWasSold(item);

				m_manager.EndUpdate();
			}
		}

		/// <summary>
		/// Countable items lose one unit; other items are sold whole.
		/// </summary>
		public void SellItem(UPBaseItem item)
		{
			if(item is IUPCountableItem) {
				SellCountableItem(item,1);
			}
			else {
				SellBaseItem(item);
			}
		}

		/// <summary>
		/// Sells the entire Amount of a countable stack.
		/// </summary>
		public void SellAll(UPBaseItem item)
		{
			if(item is IUPCountableItem) {
				SellCountableItem(item,(item as IUPCountableItem).Amount);
			}
			else {
				SellBaseItem(item);
			}
		}

		/// <summary>
		/// The price is credited even if the fish is not in the profile list. Removal happens only
		/// when it is.
		/// </summary>
		public void SellItem(UPFish fish) 
		{
			int price;
			Currency currency;
			GetSellPrice (fish, out price, out currency);

			m_manager.BeginUpdate();
			
			UserProfileResourcesHelper.AppendCost(Profile, price, currency);
			
			if (Profile.Fishes.Objects.Contains(fish)) 
			{
				Profile.Fishes.RemoveObject(fish);
			}

			m_manager.EndUpdate();
		}

		/// <summary>
		/// The price is computed before the count check. The stock leaves the profile only when its
		/// count reaches exactly 0.
		/// </summary>
		public void SellItem(UPLargeStockOfFishes fishStock, int count)
		{
			int price;
			Currency currency;
			GetSellPrice(fishStock, count, out price, out currency);

			Debug.Assert(count <= fishStock.Count, "Do not have enough items.", "item: {0} have: {1} need: {2}", fishStock, fishStock.Count, count);

			m_manager.BeginUpdate();

			UserProfileResourcesHelper.AppendCost(Profile, price, currency);

			fishStock.Count -= count;
			if (fishStock.Count == 0 && Profile.LargeStockOfFishes.Objects.Contains(fishStock)) 
			{
				Profile.LargeStockOfFishes.RemoveObject(fishStock);
			}

			GameEventsManager.SharedInstance.OnLargeStockOfFishWereSold();

			m_manager.EndUpdate();
		}
		
		#endregion

		#region Using (consuming) items from user profile

		/// <summary>
		/// Countable items lose one unit and leave the profile at 0. Other items are removed
		/// outright. Neither branch publishes; the callers' brackets do.
		/// </summary>
		private void ConsumeUsedItem(UPBaseItem item)
		{
			if (item is IUPCountableItem)
			{
				IUPCountableItem countableItem = item as IUPCountableItem;
				countableItem.Amount -= 1;

				if(countableItem.Amount == 0 && Profile.Items.Objects.Contains(item))
				{
					Profile.Items.RemoveObject(item);
				}
			}
			else 
			{
				if (Profile.Items.Objects.Contains(item)) 
				{
					Profile.Items.RemoveObject(item);
				}
			}
		}

		/// <summary>
		/// Adds the food's energy bonus, then consumes one unit. Both steps share one update.
		/// </summary>
		public void UseItem(UPFood item)
		{
			Food food = item.BaseItemType as Food;

			m_manager.BeginUpdate();

			m_manager.Resource.ChangeEnergy(food.XmlModel.EnergyBonus);

			ConsumeUsedItem(item);

			m_manager.EndUpdate();
		}

		/// <summary>
		/// Adds the drink's stamina bonus, then consumes one unit, in the same bracket pattern as
		/// food.
		/// </summary>
		public void UseItem(UPDrink item)
		{
			Drink drink = item.BaseItemType as Drink;
			
			m_manager.BeginUpdate();
			
			m_manager.Resource.ChangeStamina(drink.XmlModel.StaminaBonus);

			ConsumeUsedItem(item);

			m_manager.EndUpdate();
		}

		#endregion
	}
}
