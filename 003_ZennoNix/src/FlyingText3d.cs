/*
 * Shows a rising, fading label pinned to a world-space point. In each LateUpdate the fixed start
 * point is projected through the main camera into container coordinates, and an accumulated offset
 * is added. That offset starts out centring the label and then drifts by FLY_SPEED each frame.
 * Create shrinks the label to its content, records the centring offset and schedules removal after
 * FLY_TIME. It then calls LateUpdate once so the label is placed before its first frame.
 */
using UnityEngine;
using iGUI;
using IxleNor;

public class FlyingText3d : MonoBehaviour
{
    #region Constants

    private const float FLY_DISTANCE = 100.0f; // in points
    private const float FLY_TIME = 3.0f;
    private const float FADE_OUT_TIME = 1.0f;

    #endregion
    
    #region Private variables
    private static Font s_flyingTextFont;
    private iGUIContainer m_container;
    private iGUILabel m_label;
    private Vector3 m_startPosition;
    private Vector2 m_offset;
    /// <summary>
    /// 100 points over 3 s gives about 33.3 points per second toward smaller y.
    /// </summary>
    private static Vector2 FLY_SPEED = -Vector2.up * FLY_DISTANCE / FLY_TIME;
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


    #endregion

    #region Public methods

    public static FlyingText3d Create(iGUIContainer container, Vector3 position, Texture icon, string text)
    {
        iGUILabel label = container.addElement<iGUILabel>();
        label.style.font = GetLabelFont();
        label.label.image = icon;
        label.label.text = text;
        // The label must be collapsed before the centring offset is read below, so that the offset
        // reflects the content size.
        label.CollapseWidthAndHeight();
        
        label.fadeTo(0.0f, FLY_TIME - FADE_OUT_TIME, FADE_OUT_TIME);

        FlyingText3d script = label.gameObject.AddComponent<FlyingText3d>();
        script.m_startPosition = position;
        script.m_container = container;
        script.m_label = label;
        // Half the collapsed width and height, negated, puts the label's centre on the projected
        // point.
        script.m_offset = new Vector2(-label.positionAndSize.width/2, -label.positionAndSize.height/2);

        script.Invoke("DestroyInternal", FLY_TIME);

        script.LateUpdate();

        return script;
    }


    #endregion

    #region Private methods
    public void LateUpdate()
    {
        // The offset only advances while the label is enabled, so drift pauses while it is
        // disabled.
        if(m_label.enabled)
        {
            Vector2 screenPoint = Camera.main.WorldToGUIPoint(m_startPosition);
            Vector2 point = m_container.PointToClient(screenPoint);
            
            // Scaling by Time.deltaTime keeps the drift frame-rate independent: after 3 s the
            // label sits about 100 points above its centred spot.
            m_offset += Time.deltaTime * FLY_SPEED;
            point += m_offset;

            m_label.SetPositionFixed(point);
        }
    }
    private void DestroyInternal()
    {
        m_label.RemoveFromParent();
    }
    #endregion
}
