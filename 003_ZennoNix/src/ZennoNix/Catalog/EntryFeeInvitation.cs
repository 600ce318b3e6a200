/*
 * Builds a tournament entry fee that is paid with an invitation. The constructor resolves the
 * linked invitation by id through the shared catalog's inventory manager.
 */
using ZennoNix.Catalog.XMLModel;

namespace ZennoNix.Catalog
{
    public class EntryFeeInvitation
    {
        public EntryFeeInvitation(TournamentEntryFeeInvitationItem invitation)
        {
            // CatalogManager.Shared and its InventoryManager must already exist, because the
            // lookup runs at construction.
            Invitation = CatalogManager.Shared.InventoryManager.GetTournamentInvitation(invitation.InvitationLink.id);
        }

        public TournamentInvitation Invitation { get; private set; }


        public override string ToString()
        {
            return "EntryFee-Invitation: " + Invitation;
        }
    }
}
