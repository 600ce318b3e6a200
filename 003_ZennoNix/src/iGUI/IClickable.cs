using System;

namespace iGUI
{
    /// <summary>
    /// A smart object the player clicks: it runs its click action and raises Clicked.
    /// </summary>
    public interface IClickable
    {
        event SmartObjectEventHandler Clicked;

        void SetClickAction(Action clickAction);
    }
}
