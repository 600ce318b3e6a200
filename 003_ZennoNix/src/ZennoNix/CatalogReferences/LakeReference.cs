/*
 * Resolves lakes through the player site manager, using the id in each lake's XML model, and
 * returns null for any id the site manager does not contain.
 */
using System;

using ZennoNix.Catalog;

namespace ZennoNix.CatalogReferences
{
	[System.Serializable()]
	public class LakeReference : CatalogReference<Lake>
	{
		public LakeReference(Lake lake) : base (lake)
		{
		}
		
		protected override string GetIdFromObject(Lake instance)
		{
			return instance.XmlModel.id;
		}
		
		protected override Lake GetObjectFromCatalog (string id)
		{
			if (!CatalogManager.Shared.PlayerSiteManager.ContainsLake (id))
			{
				return null;
			}
			return CatalogManager.Shared.PlayerSiteManager.GetLake (id);
		}

		public override string GetTitle()
		{
			return this.GetObject().XmlModel.Name;
		}
	}
}
