/*
 * Shows a short-lived label with an icon and text that rises 100 points over three seconds and
 * fades out during its last second, then removes itself. Create builds the label in the given
 * container, starts the move and fade animations, attaches this component to the label's game
 * object and schedules the removal.
 */
using UnityEngine;
using iGUI;

public class FlyingText2d : MonoBehaviour
{
    #region Constants

    private const float FLY_DISTANCE = 100.0f; // in points
    private const float FLY_TIME = 3.0f;
    private const float FADE_OUT_TIME = 1.0f;

    #endregion
    
    #region Private variables
    private static Font s_flyingTextFont;
    private iGUILabel m_label;
    #endregion

    #region Private methods

    private static Font GetLabelFont()
    {
        if (s_flyingTextFont == null)
        {
            s_flyingTextFont = Resources.Load("ARIBLK_16") as Font;
        }

        return s_flyingTextFont;
    }

    private void DestroyInternal()
    {
        m_label.RemoveFromParent();
    }

    #endregion

    #region Public methods

    public static FlyingText2d Create(iGUIContainer container, Vector2 position, Texture icon, string text)
    {
        iGUILabel label = container.addElement<iGUILabel>();
        label.style.font = GetLabelFont();
        label.label.image = icon;
        label.label.text = text;
        
        label.setPosition(position);
        // The target lies 100 points toward smaller y from the start and is reached after
        // FLY_TIME.
        label.positionTo(position - Vector2.up * FLY_DISTANCE, FLY_TIME);
        // The fade waits 2 s (3 − 1) and then lasts 1 s, so it reaches zero just as
        // DestroyInternal runs.
        label.fadeTo(0.0f, FLY_TIME - FADE_OUT_TIME, FADE_OUT_TIME);

        FlyingText2d script = label.gameObject.AddComponent<FlyingText2d>();
        script.m_label = label;

        script.Invoke("DestroyInternal", FLY_TIME);

        return script;
    }

    #endregion
}
