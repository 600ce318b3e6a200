/*
 * Coordinates the camera controllers on this object. It sets CameraZoom's orthographic size range
 * from the pan bounds and screen size, restores the saved position and zoom, and saves them again
 * when pan or zoom reports an Active change. Each frame it enables or disables the pinch, wheel
 * and drag controllers from the site view's state. It also tracks whether the camera moved since
 * the last press.
 */
using System.Collections;

using UnityEngine;
using ManagementLogicDirector = ZennoNix.ManagementLogicDirector;

public class CameraSetup : MonoBehaviour
{
    static log4net.ILog LOG = log4net.LogManager.GetLogger(typeof(CameraSetup));

    private CameraPan m_cameraPan;
    private CameraZoom m_cameraZoom;
    private CameraMouseZoom mouseZoom;
    private CameraMouseTouchPan mouseTouchPanner;
    /// <summary>
    /// Compared with a squared distance, so the position threshold is 20 world units.
    /// </summary>
    private const float CAMERA_DISTANCE_SQR_TRESHOLD = 400f;
    private const float CAMERA_ZOOM_TRESHOLD = 0.05f;
    private CameraPinchZoom pinchZoomer;

    private Vector3 m_oldCameraPosition;
    private float m_oldCameraZoom;

    /// <summary>
    /// Lets a drag that leaves the site view keep panning once the camera has moved; see
    /// UpdateControllers.
    /// </summary>
    public bool HasCameraMovedSinceMouseDown
    {
        get;
        private set;
    }

    private IEnumerator Start()
    {
        m_cameraPan = GetComponent<CameraPan>();
        m_cameraZoom = GetComponent<CameraZoom>();
        mouseTouchPanner = GetComponent<CameraMouseTouchPan>();
        pinchZoomer = GetComponent<CameraPinchZoom>();
        mouseZoom = GetComponent<CameraMouseZoom>();

        CalculateZoomerOrthoSize();

        pinchZoomer.ActiveChanged += HandlePinchZoomerActiveChanged;

        // Waiting a frame lets CameraPan.Start assign its transform before Position is set; the
        // save handlers are attached only after the saved values are applied.
        yield return null;

        m_cameraPan.Position = PrefsManager.ManagementCameraPosition;
        m_oldCameraPosition = m_cameraPan.Position;
        m_cameraPan.ActiveChanged += HandleCameraPanActiveChanged;

        m_cameraZoom.Zoom = PrefsManager.ManagementCameraZoom;
        m_oldCameraZoom = m_cameraZoom.Zoom;
        m_cameraZoom.ActiveChanged += HandleCameraZoomActiveChanged;
    }

    /// <summary>
    /// minOrthoSize is half the bound height, capped at 100; maxOrthoSize is the largest half
    /// height whose view still fits the bounds in both directions. The screen-scaled values are
    /// clamped into that range. For 2000×1200 bounds, aspect 1.5 and unitsCoefficient 1 on a large
    /// screen, the limits are 100 and 600, and the result is 200 and 600.
    /// </summary>
    private void CalculateZoomerOrthoSize()
    {
        float boundsHeight = Mathf.Abs(m_cameraPan.panBoundaries.height);
        float boundsWidth = Mathf.Abs(m_cameraPan.panBoundaries.width);


        float minOrthoSize = Mathf.Min(100, boundsHeight / 2);
        float maxOrthoSize = Mathf.Min(boundsWidth / Camera.main.aspect, boundsHeight / 1) / 2;

        LOG.Debug("dpi is " + Screen.dpi);
        float dpi = Screen.dpi;
        // Screen.dpi reports 0 when it is unknown, so a fixed value keeps the division defined.
        if( dpi == 0 )
        {
            dpi = 132;
        }

        float screenHeightInInches = Screen.height / dpi;
        float unitsCoefficient = screenHeightInInches / 5.8f;

        float minOrthoSizeRes;
        float maxOrthoSizeRes;
        if (ScreenProperties.isDeviceHasSmallScreen())
        {
            minOrthoSizeRes = Mathf.Min(Mathf.Max(20 * 20 * unitsCoefficient, minOrthoSize), maxOrthoSize);
            maxOrthoSizeRes = Mathf.Min(Mathf.Max(40 * 40 * unitsCoefficient, minOrthoSize), maxOrthoSize);
        }
        else
        {
            minOrthoSizeRes = Mathf.Min(Mathf.Max(200 * unitsCoefficient, minOrthoSize), maxOrthoSize);
            maxOrthoSizeRes = Mathf.Min(Mathf.Max(40 * 20 * unitsCoefficient, minOrthoSize), maxOrthoSize);
        }

        m_cameraZoom.minOrthoSize = minOrthoSizeRes;
        m_cameraZoom.maxOrthoSize = maxOrthoSizeRes;

        // CameraZoom applies the new range on its next Update.
        m_cameraZoom.ForceUpdate();        
    }

    #region Controllers

    private void HandlePinchZoomerActiveChanged(BaseController sender)
    {
        UpdateControllers();
    }

    private void HandleCameraPanActiveChanged(BaseController sender)
    {
        SaveCameraPositionAndZoom();
    }

    private void HandleCameraZoomActiveChanged(BaseController sender)
    {
        SaveCameraPositionAndZoom();
    }

    private void SaveCameraPositionAndZoom()
    {
        PrefsManager.ManagementCameraPosition = m_cameraPan.Position;
        PrefsManager.ManagementCameraZoom = m_cameraZoom.Zoom;
    }
    #endregion

    /// <summary>
    /// Pinch works whenever the view is not passive, and wheel zoom also needs the pointer over the
    /// view. Drag panning is off during a pinch and otherwise needs the pointer over the view or a
    /// camera move since the press.
    /// </summary>
    void UpdateControllers()
    {
        bool isViewActive = GameObjectSceneSingleton<ManagementLogicDirector>.GetInstance().SiteView != null && !GameObjectSceneSingleton<ManagementLogicDirector>.GetInstance().SiteView.IsViewPassive;
        bool isViewMouseOver = GameObjectSceneSingleton<ManagementLogicDirector>.GetInstance().SiteView != null && GameObjectSceneSingleton<ManagementLogicDirector>.GetInstance().SiteView.IsMouseOverWithChildren;
        pinchZoomer.enabled = isViewActive;
        mouseZoom.enabled = isViewActive && isViewMouseOver;
        mouseTouchPanner.enabled = isViewActive && !pinchZoomer.Active && (isViewMouseOver || HasCameraMovedSinceMouseDown);
    }

    private void Update()
    {
        UpdateControllers();
        DetectCameraMoved();
    }

    private void DetectCameraMoved()
    {
        if (Input.GetMouseButtonDown(0))
        {
            HasCameraMovedSinceMouseDown = false;
            m_oldCameraPosition = m_cameraPan.Position;
            m_oldCameraZoom = m_cameraZoom.Zoom;
        }

        if (!HasCameraMovedSinceMouseDown)
        {
            if ((m_oldCameraPosition - m_cameraPan.Position).sqrMagnitude > CAMERA_DISTANCE_SQR_TRESHOLD)
            {
                HasCameraMovedSinceMouseDown = true;
            }
            if (Mathf.Abs(m_oldCameraZoom - m_cameraZoom.Zoom) > CAMERA_ZOOM_TRESHOLD)
            {
                HasCameraMovedSinceMouseDown = true;
            }
        }
    }

    public void SetCameraPosition(Vector3 position)
    {
        m_cameraPan.Position = position;
    }

    public void SetCameraPositionXY(Vector3 position)
    {
        m_cameraPan.Position = new Vector3(position.x, position.y, m_cameraPan.Position.z);
    }

    public void SetCameraZoom(float zoom)
    {
        m_cameraZoom.Zoom = zoom;
    }

    /// <summary>
    /// Uses Camera.main, not the pan camera; z &gt; 0 excludes points behind it.
    /// </summary>
    public bool IsWorldPointVisible(Vector3 point)
    {
        Vector3 pointInViewport = Camera.main.WorldToViewportPoint(point);
        Rect viewport = new Rect(0, 0, 1, 1);
        bool isPointVisible = viewport.Contains(pointInViewport) && pointInViewport.z > 0;
        return isPointVisible;
    }
}
