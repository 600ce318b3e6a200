/*
 * Zooms the camera with the scroll wheel or by dragging vertically with the right button, keeping
 * the pivot point fixed through CameraZoom.ZoomAroundPoint.
 */
using UnityEngine;

[RequireComponent(typeof(CameraZoom))]
public class CameraMouseZoom : BaseController
{
    private CameraZoom m_cameraZoom;
    public float wheelScrollSpeed = 30f;
    public float rightButtonScrollSpeed = 10f;
    private Vector2 m_zoomCenter;

    protected override void Start()
    {
        m_cameraZoom = GetComponent<CameraZoom>();
    }

    /// <summary>
    /// Screen positions and pixelRect are both bottom-left based, so no flip of y is needed.
    /// </summary>
    private bool IsMouseInsideScreen()
    {
        return m_cameraZoom.selectedCamera.pixelRect.Contains(Input.mousePosition);
    }

    protected override void Update()
    {
        if (IsMouseInsideScreen())
        {
            // The frame time is capped at 0.03 s so a slow frame cannot cause a large jump; a
            // wheel axis of 0.1 × 30 × 0.02 gives 0.06, taking Zoom from 0.5 to 0.44, which means
            // a smaller orthographic size.
            float deltaTime = Mathf.Min(Time.deltaTime, 0.03f);
            float wheelScroll = Input.GetAxis("Mouse ScrollWheel") * wheelScrollSpeed * deltaTime;
            if (wheelScroll != 0f)
            {
                m_zoomCenter = Input.mousePosition;
            }

            float rightButtonScroll = 0f;
            // For right-button drags the pivot stays where the button went down, while wheel zoom
            // follows the cursor.
            if (Input.GetMouseButtonDown(1))
            {
                m_zoomCenter = Input.mousePosition;
            }
            
            if (Input.GetMouseButton(1))
            {
                rightButtonScroll = Input.GetAxis("Mouse Y") * rightButtonScrollSpeed * deltaTime;
            }

            float zoomScroll = wheelScroll + rightButtonScroll;
            if (zoomScroll != 0f)
            {
                Active = true;
                m_cameraZoom.ZoomAroundPoint(m_cameraZoom.Zoom - zoomScroll, m_zoomCenter);
            }
            else
            {
                Active = false;
            }
        }
        else
        {
            Active = false;
        }

    }
}
