/*
 * Read-only copy of a building's coin income amount and collection period, taken from its XML
 * model when constructed; ToString joins both with a slash.
 */
using System;
using ZennoNix.Catalog.XMLModel;

namespace ZennoNix.Catalog
{
    public class CoinsIncome
    {
        public CoinsIncome(BuildingCoinsIncome xmlModel)
        {
            IncomeAmount       = xmlModel.IncomeAmount;
            CollectionPeriod  = xmlModel.CollectionPeriod;
        }

        public Single IncomeAmount { get; private set; }

        public Single CollectionPeriod { get; private set; }

        public override string ToString()
        {
            return "CoinsIncome: " + IncomeAmount + "/" + CollectionPeriod;
        }
    }
}
