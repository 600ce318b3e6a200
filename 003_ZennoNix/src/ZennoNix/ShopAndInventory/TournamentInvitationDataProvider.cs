/*
 * Adapts a catalog tournament invitation for a shop cell. The title, image, cost and unlock
 * conditions all come from its catalog entry, and it shows no parameter rows and no extra markers.
 */
using UnityEngine;



using iGUI;


using ZennoNix.Catalog;
using ZennoNix.UserProfile;
using XMLModel = ZennoNix.Catalog.XMLModel;

namespace ZennoNix.ShopAndInventory
{
	public class TournamentInvitationDataProvider : IItemCellDataProvider
	{
		private TournamentInvitation m_tournamentInvitation = null;
		
		public TournamentInvitationDataProvider(TournamentInvitation tournamentInvitation)
		{
			m_tournamentInvitation = tournamentInvitation;
		}

		public string GetName()
		{
			return m_tournamentInvitation.XmlModel.Title;
		}
		
		public ItemParameterGUI[] GetParams()
		{
			return null;
		}

        public ItemParameterGUI[] GetDetails()
		{
			return null;
		}

		public void GetCost(out int amount, out Currency currency)
		{
			// The cost is parsed from the catalog cost entry by the shared helper, the same way as
			// for support and transport items.
			ShopAndInventoryHelper.ExtractCost(m_tournamentInvitation.XmlModel.Cost, out amount, out currency);
		}

		public UnlockConditionVariants GetUnlockConditions()
		{
			// Unlock conditions come from the invitation object, not from its XML model.
			return m_tournamentInvitation.UnlockConditionVariants;
		}

		public XMLModel.Asset GetImageAsset()
		{
			return m_tournamentInvitation.XmlModel.Image;
		}

		public Texture2D GetImageTexture()
		{
			return null;
		}

		public bool DisplayCaviar()
		{
			return false;
		}
		
		public bool DisplayBroken()
		{
			return false;
		}
	}
}
