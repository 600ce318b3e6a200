/*
 * Builds a condition that pairs a catalog building with a count. The building is found by id
 * through the shared catalog's building manager.
 */
using System;
using System.Linq;

using ZennoNix.Catalog.XMLModel;

namespace ZennoNix.Catalog
{
	public class HasBuildingQC : BaseQCWithCustomObjectAndNumber<ZennoNix.Catalog.XMLModel.HasBuildingQC, Building>
	{
		/// <summary>
		/// The price selector gives null when CompleteForMoneySpecified is false, even if
		/// CompleteForMoney holds 5.
		/// </summary>
		public HasBuildingQC (ZennoNix.Catalog.XMLModel.HasBuildingQC xmlModel) : base( xmlModel, qc => qc.CompleteForMoneySpecified ? (int?)qc.CompleteForMoney : null, qc => qc.Description, qc => qc.id, qc => qc.BuildingLink == null, qc => CatalogManager.Shared.BuildingManager.GetBuilding( qc.BuildingLink.id ), qc => qc.Count)
		{

		}
	}
}
