/*
 * Base shop cell for buying an amount of one currency with another. It stores the amount and price
 * and builds the quantity row and the cost. Buy, GetName and GetImageTexture throw
 * NotSupportedException here, so every concrete pack must override all three, as the Coins,
 * Experience, Money and Reputation packs do.
 */
using UnityEngine;

using System.Collections.Generic;

using System;
using iGUI;


using ZennoNix.Catalog;
using XMLModel = ZennoNix.Catalog.XMLModel;

namespace ZennoNix.ShopAndInventory
{
	public class ResourcePack : IItemCellDataProvider
	{
		/// <summary>
		/// The resource currency is fixed by each subclass's constructor, while the amount and
		/// price come from the caller.
		/// </summary>
		public ResourcePack(int amount, Currency resourceCurrency, int price, Currency priceCurrency)
		{
			Amount = amount;
			ResourceCurrency = resourceCurrency;
			Price = price;
			PriceCurrency = priceCurrency;
		}
		
		public int Amount {get; private set;}
		public Currency ResourceCurrency {get; private set;}
		
		public int Price {get; private set;}
		public Currency PriceCurrency {get; private set;}
		
		/// <summary>
		/// Throws unless overridden; each subclass routes the purchase to its own profile method.
		/// </summary>
		public virtual void Buy()
		{
			throw new System.NotSupportedException();
		}
		
		public virtual string GetName()
		{
			throw new System.NotSupportedException();
		}
		
		public ItemParameterGUI[] GetParams()
		{
			List<ItemParameterGUI> parameterList = new List<ItemParameterGUI>();
			// Shows the granted amount as a multiplier, for example an amount of 500 becomes "x
			// 500".
			parameterList.Add(new ItemParameterGUI(string.Format("x {0}", Amount)));
			return parameterList.ToArray();
		}
		
		public ItemParameterGUI[] GetDetails()
		{
			return null;
		}

		/// <summary>
		/// Unlike inventory items, packs report their cost directly from the stored price and price
		/// currency.
		/// </summary>
		public void GetCost(out int amount, out Currency currency)
		{
			amount = Price;
			currency = PriceCurrency;
		}

		public UnlockConditionVariants GetUnlockConditions()
		{
			return null;
		}

		/// <summary>
		/// Packs have no catalog image asset; their icon comes from the overridden GetImageTexture.
		/// </summary>
		public XMLModel.Asset GetImageAsset()
		{
			return null;
		}

		public virtual Texture2D GetImageTexture()
		{
			throw new System.NotSupportedException();
		}

		public bool DisplayCaviar()
		{
			return false;
		}
		
		public bool DisplayBroken()
		{
			return false;
		}
		
		public override string ToString()
		{
			// Debug text, for example "[ResourcePack: Resource=500 Coins, Price=10 Money]".
			return string.Format("[ResourcePack: Resource={0} {1}, Price={2} {3}]", Amount, ResourceCurrency, Price, PriceCurrency);
		}
	}
}
