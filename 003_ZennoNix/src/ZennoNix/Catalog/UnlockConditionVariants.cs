using System;
using System.Linq;
using ZennoNix.Catalog.XMLModel;

namespace ZennoNix.Catalog {
  /// <summary>
  /// Collection of condition variants.
  /// All conditions in condition variant must be executed.
  /// Player must complete one of this 'terms'
  /// </summary>
  public class UnlockConditionVariants {
    /// <summary>
    /// Each XML variant becomes one UnlockCondition; a null array gives zero variants.
    /// </summary>
    public UnlockConditionVariants(XMLModel.UnlockCondition[] xmlModel) {
      ConditionVariants = xmlModel != null
        ? Array.ConvertAll(xmlModel, variant => new UnlockCondition(variant))
        : new UnlockCondition[0];
    }

    public UnlockCondition[] ConditionVariants { get; private set; }

    public override string ToString() {
      // Output starts with a newline and puts each variant's conditions on following lines.
      return ConditionVariants.Aggregate(string.Empty, (current, obj) => current + "\n" + obj);
    }
  }
}
