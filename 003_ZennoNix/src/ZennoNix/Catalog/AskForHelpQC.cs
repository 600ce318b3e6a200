/*
 * Maps an XML help-request condition onto a count-based condition, passing selectors for money
 * cost, description, id and the required count.
 */
using System;
using System.Linq;

namespace ZennoNix.Catalog
{
    public class AskForHelpQC: BaseQCWithNumber<ZennoNix.Catalog.XMLModel.AskForHelpQC>
    {
        public AskForHelpQC(ZennoNix.Catalog.XMLModel.AskForHelpQC xmlModel)
            : base(
            xmlModel,
            qc => qc.CompleteForMoneySpecified ? qc.CompleteForMoney : (int?)null,
            qc => qc.Description,
            qc => qc.id,
            qc => qc.Count
        )
        {
        }
    }
}
