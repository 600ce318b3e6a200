/*
 * Shows a timer prefab pinned to a world position for four seconds, counting on from a given time
 * as either elapsed or remaining time. Create instantiates the prefab, starts a one-second fade
 * that ends at the four-second mark, schedules removal and positions it once. Each LateUpdate
 * reprojects Position through the main camera, centres the prefab and refreshes the displayed
 * time. ForceHide ends the timer early, either at once or with a 0.3-second fade.
 */
using System;
using iGUI;
using UnityEngine;
using IxleNor;

public class TimerLabel3d : MonoBehaviour
{
    #region Constants

    private const float DISPLAY_TIME = 4f; // in secs
    private const float FADE_OUT_TIME = 1f;
    private const float HIDE_TIME = 0.3f;

    #endregion
    
    #region Private variables

    private iGUIContainer m_container;
    private SmartPrefab<iGUISmartPrefab_InGameTimerObject> m_timerObject;
    /// <summary>
    /// Time.time at creation. The seconds since then are added to m_currentTime so the shown value
    /// keeps ticking.
    /// </summary>
    private float m_timeStarted;
    private TimeSpan m_currentTime;
    private TimeSpan m_totalTime;
    private Vector2 m_offset;
    private bool m_displayTimeElapsed;

    #endregion

    public Vector3 Position { get; set; }

    #region Public methods
    public static TimerLabel3d Create(iGUIContainer container, Vector3 position, TimeSpan currentTime, TimeSpan totalTime, bool displayTimeElapsed)
    {
        SmartPrefab<iGUISmartPrefab_InGameTimerObject> timerObject = SmartPrefab<iGUISmartPrefab_InGameTimerObject>.Create(container);
        timerObject.GuiElement.fadeTo(0.0f, DISPLAY_TIME - FADE_OUT_TIME, FADE_OUT_TIME);

        TimerLabel3d script = timerObject.GuiElement.gameObject.AddComponent<TimerLabel3d>();
        script.m_timerObject = timerObject;
        script.m_container = container;
        script.Position = position;

        script.m_timeStarted = Time.time;
        script.m_currentTime = currentTime;
        script.m_totalTime = totalTime;
        script.m_displayTimeElapsed = displayTimeElapsed;

        // Half the prefab's width and height, negated, centres it on the projected point.
        script.m_offset = new Vector2(-timerObject.GuiElement.positionAndSize.width / 2, -timerObject.GuiElement.positionAndSize.height / 2);

        script.Invoke("DestroyInternal", DISPLAY_TIME);

        script.LateUpdate();

        return script;
    }

    public void LateUpdate()
    {
        if (m_timerObject.GuiElement.enabled)
        {
            Vector2 screenPoint = Camera.main.WorldToGUIPoint(Position);
            Vector2 point = m_container.PointToClient(screenPoint);

            point += m_offset;

            m_timerObject.GuiElement.SetPositionFixed(point);

            float elapsedTime = Time.time - m_timeStarted;
            // Example: currentTime 10 s, 1.5 s after Create, gives 11.5 s. With a total of 60 s,
            // time-left mode shows 48.5 s.
            TimeSpan currentTime = m_currentTime.Add(TimeSpan.FromSeconds(elapsedTime));
            if (m_displayTimeElapsed)
            {
                m_timerObject.Script.SetTimeElapsed(currentTime, m_totalTime);
            }
            else
            {
                // Nothing clamps this value, so it becomes negative once currentTime passes
                // totalTime.
                m_timerObject.Script.SetTimeLeft(m_totalTime - currentTime, m_totalTime);
            }
        }
    }

    /// <summary>
    /// With animation the prefab fades for HIDE_TIME before removal; without it the prefab is
    /// removed immediately.
    /// </summary>
    public void ForceHide(bool animated)
    {
        if (animated)
        {
            m_timerObject.GuiElement.refreshAnimations();
            m_timerObject.GuiElement.fadeTo(0.0f, HIDE_TIME);
            Invoke("DestroyInternal", HIDE_TIME);
        }
        else
        {
            DestroyInternal();
        }
    }

    #endregion

    #region Private methods

    private void DestroyInternal()
    {
        m_timerObject.GuiElement.RemoveFromParent();
    }

    #endregion
}
