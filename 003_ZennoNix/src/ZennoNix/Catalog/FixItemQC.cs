/*
 * Wraps a SpecificQC model as a condition with no parameters; the price is null unless
 * CompleteForMoneySpecified is set.
 */
using ZennoNix.Catalog.XMLModel;

namespace ZennoNix.Catalog
{
	public class FixItemQC : BaseQCWithoutParams<ZennoNix.Catalog.XMLModel.SpecificQC>
	{
		public FixItemQC(ZennoNix.Catalog.XMLModel.SpecificQC xmlModel) : base( xmlModel, qc => qc.CompleteForMoneySpecified ? (int?)qc.CompleteForMoney : null, qc => qc.Description, qc => qc.id)
		{

		}
	}
}
