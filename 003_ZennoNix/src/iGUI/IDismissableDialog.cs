using System;

namespace iGUI
{
    /// <summary>
    /// A dialog that can close itself (by its cross button, say) and tells its owner so.
    /// </summary>
    public interface IDismissableDialog : IDialog
    {
        event Action<IDismissableDialog> Dismissed;
    }
}
