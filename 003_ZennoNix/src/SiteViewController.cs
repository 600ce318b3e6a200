/*
 * Wraps the site view container to answer whether mouse input belongs to the view, and to spawn
 * world-anchored overlays inside it. Both click properties require three things: the view is not
 * passive, the mouse is over it, and the camera has not moved since the mouse went down, so a drag
 * is not taken as a click. The factory methods pass the container on to FlyingText3d, GuiImage3d
 * and TimerLabel3d.
 */
using UnityEngine;
using System;
using iGUI;

public class SiteViewController
{
    #region Private fields

    private iGUIContainer m_siteViewContainer;
    private CameraSetup m_cameraSetup;

    #endregion

    #region Constructor

    public SiteViewController(iGUIContainer siteViewContainer)
    {
        m_siteViewContainer = siteViewContainer;

        // The lookup runs once, so the scene's CameraSetup must already exist when the controller
        // is built.
        m_cameraSetup = (CameraSetup)UnityEngine.Object.FindObjectOfType(typeof(CameraSetup));
    }

    #endregion

    #region Public properties
    public bool IsMouseOver
    {
        // This is true only when the container itself is the element under the mouse, not one of
        // its children.
        get { return m_siteViewContainer == iGUIRoot.mouseOverElement; }
    }

    public bool IsMouseOverWithChildren
    {
        get { return m_siteViewContainer.IsMouseOverWithChildren(); }
    }

    public bool IsViewPassive
    {
        get { return m_siteViewContainer.IsActuallyPassive(); }
    }

    public bool HandlesClicksOnColliderButtons
    {
        // Collider buttons need the mouse directly over the container, whereas GUI elements below
        // also accept its children.
        get { return !IsViewPassive && IsMouseOver && !m_cameraSetup.HasCameraMovedSinceMouseDown; }
    }

    public bool HandlesClicksOnGUIElements
    {
        get { return !IsViewPassive && IsMouseOverWithChildren && !m_cameraSetup.HasCameraMovedSinceMouseDown; }
    }
    #endregion

    #region Public methods
    
    public void CreateFlyingText(Vector3 position, Texture icon, string text)
    {
        FlyingText3d.Create(m_siteViewContainer, position, icon, text);
    }

    public GuiImage3d CreateIcon(Vector3 position, Texture icon)
    {
        return GuiImage3d.Create(m_siteViewContainer, position, icon);
    }

    public TimerLabel3d CreateTimerLabel(Vector3 position, TimeSpan currentTime, TimeSpan totalTime, bool displayTimeElapsed)
    {
        return TimerLabel3d.Create(m_siteViewContainer, position, currentTime, totalTime, displayTimeElapsed);
    }

    public void CreateCurrencyFlyingText(Vector3 position, Currency currency, string text)
    {
        // The medium-size currency icon is the one used for the flying text.
        CreateFlyingText(position, CurrencyIconResourceLoader.GetTextureForCurrency(currency, CurrencyResourceSize.Medium), text);
    }
    #endregion
}
