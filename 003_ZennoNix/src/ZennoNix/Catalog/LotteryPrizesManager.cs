/*
 * Keeps the catalog's lottery prizes in a list and sets LotteryDaysCount to the highest DaysInRow
 * among them. Day lookups wrap around that count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZennoNix.Catalog.XMLModel;

namespace ZennoNix.Catalog
{
    public class LotteryPrizesManager
    {
        public LotteryPrizesManager(ZennoNix.Catalog.XMLModel.Catalog catalog)
        {
            m_catalog = catalog;
            m_prizesList = new List<LotteryPrize>(Array.ConvertAll(m_catalog.LotteryPrizesCatalog.LotteryPrize, item => new LotteryPrize(item)));
			// Max throws InvalidOperationException if the catalog holds no prizes.
			LotteryDaysCount = m_prizesList.Max (prize => prize.XmlModel.DaysInRow);
        }

        public void SetCrossReferences()
        {
			Array.ForEach(GetAllLotteryPrizes(), prize => prize.SetCrossReferences());
        }

		public List<LotteryPrize> GetLotteryPrizeForDaysInRow(int daysCount)
		{
		    // With LotteryDaysCount 7: day 9 maps to 2, days 7 and 14 map to 7, day 0 maps to 7. A
		    // negative day keeps its sign and matches nothing unless DaysInRow is negative. The
		    // result can be empty or hold several prizes.
		    return m_prizesList.FindAll(prize => prize.XmlModel.DaysInRow == (daysCount%LotteryDaysCount == 0 ? LotteryDaysCount : daysCount%LotteryDaysCount));

		}

        public LotteryPrize[] GetAllLotteryPrizes()
        {
            return m_prizesList.ToArray();
        }

		public int LotteryDaysCount { get; private set; }

		private readonly ZennoNix.Catalog.XMLModel.Catalog m_catalog;
		private readonly List<LotteryPrize> m_prizesList;
    }
}
