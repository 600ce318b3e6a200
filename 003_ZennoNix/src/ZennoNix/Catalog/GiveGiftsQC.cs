/*
 * Wraps the gift-giving XML condition as a numbered condition. The count comes from Count, and the
 * money price is null unless it is specified.
 */
using System;
using System.Linq;

using ZennoNix.Catalog.XMLModel;

namespace ZennoNix.Catalog
{
	public class GiveGiftsQC : BaseQCWithNumber<ZennoNix.Catalog.XMLModel.GiveGiftsQC>
	{
		public GiveGiftsQC(ZennoNix.Catalog.XMLModel.GiveGiftsQC xmlModel) : base( xmlModel, qc => qc.CompleteForMoneySpecified ? (int?)qc.CompleteForMoney : null, qc => qc.Description, qc => qc.id, qc => qc.Count)
		{

		}
	}
}
