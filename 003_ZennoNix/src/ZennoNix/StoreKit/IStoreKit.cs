/*
 * Declares the store contract in callback form: every request except GetProductById answers
 * through the handler it is given rather than by returning a value. A purchase reports its outcome
 * through one of three callbacks: purchased, cancelled or failed.
 */
using System;
using ZennoNix.Catalog;

namespace ZennoNix.StoreKit
{
	/// <summary>
	/// The platform store: products, purchases and their transactions.
	/// </summary>
	public interface IStoreKit
	{
		void CanMakePayments(Action<bool> resultHandler);

		void RequestProductDescriptions(PurchaseProduct[] products, Action<PurchaseDescription[]> productDesciptionsCallback);

		void PurchaseProduct(PurchaseDescription purchaseDescription, Action purchasedCallback, Action cancelledCallback, Action failedCallback);

		void FinalizePurchaseTransaction(PurchaseTransaction transaction);

		void GetPendingTransactions(Action<PurchaseTransaction[]> resultHandler);

		Reward GetProductById(object id);
	}
}
