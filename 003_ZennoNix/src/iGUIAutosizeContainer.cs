using iGUI;

/// <summary>
/// Контейнер который автоподстраивает свой размер. Исключает необходимость следить за 
/// расчетом его размера.
/// </summary>
public class iGUIAutosizeContainer : iGUICustomContainer, IAutoSizeable
{
    /// <summary>
    /// Shrinks width and height to fit the contents. Call it after the children change.
    /// </summary>
    public void AutoSize()
    {
        iGUIExtensions.CollapseWidthAndHeight(this);
    }
}
