/*
 * Handles a player's tournament entries. It checks and charges the entry fee in coins, money or an
 * invitation item, and records when each tournament was last played. It prices and applies a
 * speed-up of the waiting period, and awards prizes and the best place. Each tournament's stats
 * entry is found by matching its XML id with Single, so exactly one such entry must exist. Profile
 * must be assigned before use.
 */
using System;
using System.Linq;
using ZennoNix.Catalog;
using IxleNor;

namespace ZennoNix.UserProfile
{
    public class UserProfileTournamentManager
    {
        private UserProfileManager m_profileManager;
        public UserProfileTournamentManager(UserProfileManager profileManager)
        {
            m_profileManager = profileManager;
        }

        public UPProfile Profile { get; set; }
        
        /// <summary>
        /// Fee types are tested in order, coins then money then invitation; any other fee type
        /// asserts and returns false.
        /// </summary>
        public bool CanCompeteTournament(Tournament tournament)
        {
            var entryFee = tournament.EntryFee;
            if (entryFee is EntryFeeCoins)
            {
                return Profile.Coins >= (entryFee as EntryFeeCoins).Amount;
            }
            else if (entryFee is EntryFeeMoney)
            {
                return Profile.Money >= (entryFee as EntryFeeMoney).Amount;
            }
            else if (entryFee is EntryFeeInvitation)
            {
                var invitation = (entryFee as EntryFeeInvitation).Invitation;
                // SingleOrDefault also throws if two items share the invitation's ID.
                var item = Profile.Items.Objects.SingleOrDefault(i => i.BaseItemType.ID.Equals(invitation.ID));
                if (item != null) 
                {
                    return true;
                }
                return false;
            }
            Debug.Assert(false, "Imposable entry fee");
            return false;
        }
        
        public bool CompeteTournament(Tournament tournament)
        {
            if (CanCompeteTournament(tournament))
            {
                var entryFee = tournament.EntryFee;
                if (entryFee is EntryFeeCoins)
                {
                    Profile.Coins -= (entryFee as EntryFeeCoins).Amount;
                }
                else if (entryFee is EntryFeeMoney)
                {
                    Profile.Money -= (entryFee as EntryFeeMoney).Amount;
                }
                else if (entryFee is EntryFeeInvitation)
                {
                    var invitation = (entryFee as EntryFeeInvitation).Invitation;
                    // Single is safe here because CanCompeteTournament has just confirmed the item
                    // exists.
                    var item = Profile.Items.Objects.Single(i => i.BaseItemType.ID.Equals(invitation.ID)) as UPTournamentInvitation;
                    // One invitation is consumed, and the item is removed from the profile when
                    // its count reaches zero.
                    item.Amount--;
                    if (item.Amount <= 0) 
                    {
                        Profile.Items.RemoveObject(item);
                    }
                }
                else
                {
                    Debug.Assert(false, "Imposable entry fee");
                    return false;
                }

                // The play time is stamped only after a fee was charged, which starts the
                // tournament's waiting period.
                UpdateTournamentlastPlayTime(tournament);

                GameObjectGameSingleton<UserProfileManager>.GetInstance().UpdateProfile();
                return true;
            }
            return false;
        }

        public int CalculateTournamentSpeedupCost(Tournament tournament)
        {
            var ts = GameObjectGameSingleton<UserProfileManager>.GetInstance().GetProfile()
                .Profile.Stats.Tournaments.Objects.Single(
                    ts1 => ts1.TournamentDescription.XmlModel.id.Equals(tournament.XmlModel.id));

            var maxDelayTime = TimeSpan.FromMinutes(tournament.XmlModel.TimePeriod);
            // The remaining wait is LastTime plus TimePeriod minutes, minus now; e.g. LastTime
            // 12:00, TimePeriod 30, now 12:10 gives 20 minutes to price.
            var timeToMaxDilayEnd = (ts.LastTime + maxDelayTime) - MainTimer.Now;

            return UserProfileResourcesHelper.GetMoneyToFinishTimedAction(timeToMaxDilayEnd, ProfileManagerConstants.MoneyToSpeedUpTournamentTimeToStartBase);
        }

        public bool CanSpeedupTournament(Tournament tournament)
        {
            return Profile.Money >= CalculateTournamentSpeedupCost(tournament);
        }

        public bool SpeedupTournament(Tournament tournament)
        {
            if (CanSpeedupTournament(tournament))
            {
                // The cost is recomputed at deduction time from the same remaining wait that was
                // just checked.
                Profile.Money -= CalculateTournamentSpeedupCost(tournament);

                var ts = GameObjectGameSingleton<UserProfileManager>.GetInstance().GetProfile()
                    .Profile.Stats.Tournaments.Objects.Single(
                    ts1 => ts1.TournamentDescription.XmlModel.id.Equals(tournament.XmlModel.id));

                var maxDelayTime = TimeSpan.FromMinutes(tournament.XmlModel.TimePeriod);
                // Moving LastTime back by one full period makes LastTime plus TimePeriod equal the
                // old LastTime, which has already passed, so the wait is over.
                ts.LastTime = ts.LastTime.Subtract(maxDelayTime);

                GameObjectGameSingleton<UserProfileManager>.GetInstance().UpdateProfile();
                return true;
            }
            
            return false;
        }

        private void UpdateTournamentlastPlayTime(Tournament tournament)
        {
            var t = m_profileManager.GetProfile()
                .Profile.Stats.Tournaments.Objects.Single(
                    ts1 => ts1.TournamentDescription.XmlModel.id.Equals(tournament.XmlModel.id));
            t.LastTime = MainTimer.Now;
            
            GameObjectGameSingleton<UserProfileManager>.GetInstance().UpdateProfile();
        }
        
        public bool FinishTournamentAtPlace(Tournament tournament, int place)
        {
            // The prize result is returned, but the best place is recorded whether or not a prize
            // was given.
            bool result = GivePrizersForTournament(tournament, place);
            RememberBestPlace(tournament, place);

            GameObjectGameSingleton<UserProfileManager>.GetInstance().UpdateProfile();

            return result;
        }

        private bool GivePrizersForTournament(Tournament tournament, int place)
        {
            var prizes = tournament.Prizes;

            // place is a zero-based index into Prizes; any place past the array gets no reward and
            // false.
            if (place >= prizes.Length)
            {
                return false;
            }

            return m_profileManager.Inventory.ReceiveReward(prizes[place]);
        }

        /// Запоминание лучшего результата за определенный турнир
        private void RememberBestPlace(Tournament tournament, int place)
        {
            // The stored BestPlace is one-based, with 0 meaning no result yet; e.g. finishing at
            // index 0 stores 1, and only a lower number replaces it.
            place++;
            var ts = GameObjectGameSingleton<UserProfileManager>.GetInstance().GetProfile()
                .Profile.Stats.Tournaments.Objects.Single(
                    ts1 => ts1.TournamentDescription.XmlModel.id.Equals(tournament.XmlModel.id));

            if (ts.BestPlace == 0 || ts.BestPlace > place)
            {
                ts.BestPlace = place;
            }
        }
    }
}
