/*
 * Maps a Zoom value from 0 to 1 linearly onto the camera's orthographic size between minOrthoSize
 * and maxOrthoSize, so 0 is the closest view. Changes are applied in Update and followed by a
 * refit through CameraPan; ZoomAroundPoint is the exception and applies them at once.
 */
using UnityEngine;

public class CameraZoom : BaseController 
{
    public Camera selectedCamera;
    public float minOrthoSize = 1f;
    public float maxOrthoSize = 8f;
    
    private float m_zoomValue;
    private CameraPan m_cameraPan;
    private bool m_changed = true;

    protected override void Start()
    {
        if (selectedCamera == null)
        {
            selectedCamera = GetComponent<Camera>();
        }
        m_cameraPan = GetComponent<CameraPan>();
    }

    protected override void Update()
    {
        if (m_changed)
        {
            UpdateZoom();
            m_changed = false;
        }
    }

    public void ForceUpdate()
    {
        m_changed = true;
    }

    public float Zoom
    {
        get
        {
            return m_zoomValue;
        }
        // The value is clamped to 0..1 before storing: 1.3 stores 1, and 0.5 gives size 4.5 with
        // the default 1..8 range.
        set
        {
            if (m_zoomValue != value)
            {
                m_zoomValue = Mathf.Clamp01(value);
                m_changed = true;
            }
        }
    }

    private void UpdateZoom()
    {
        selectedCamera.orthographicSize = Mathf.Lerp(minOrthoSize, maxOrthoSize, m_zoomValue);
        if (m_cameraPan)
        {
            m_cameraPan.FitIntoBounds();
        }
    }

    /// <summary>
    /// Shifts the camera so the pivot sits at screen centre without bounds clamping, resizes around
    /// the centre, then shifts back by the same screen offset with clamping. The world point under
    /// screenPivot stays in place.
    /// </summary>
    public void ZoomAroundPoint(float zoomValue, Vector2 screenPivot)
    {
        Vector2 screenCenter = m_cameraPan.selectedCamera.pixelRect.center;
        
        if (m_cameraPan)
        {
            m_cameraPan.TranslateInScreenCoordinates(screenPivot, screenCenter - screenPivot, false);
        }
        Zoom = zoomValue;
        selectedCamera.orthographicSize = Mathf.Lerp(minOrthoSize, maxOrthoSize, m_zoomValue);
        // The new size is applied here, so Update need not apply it again.
        m_changed = false;
       
        if (m_cameraPan)
        {
            m_cameraPan.TranslateInScreenCoordinates(screenCenter, screenPivot - screenCenter, true);
        }
    }

    /// <summary>
    /// Draws a sphere at each touch's world position, cycling through five colours.
    /// </summary>
    void OnDrawGizmos()
    {
        // Debug code

        Color[] colors = { Color.red, Color.green, Color.blue, Color.cyan, Color.yellow };
        for (int i = 0; i < Input.touches.Length; i++)
        {
            Touch touch = Input.touches[i];
            Gizmos.color = colors[i % 5];
            Vector3 worldPoint3D = m_cameraPan.selectedCamera.ScreenToWorldPoint(touch.position);
            Gizmos.DrawSphere(worldPoint3D + Vector3.forward * 0.5f, 5f);
        }
    }
}
