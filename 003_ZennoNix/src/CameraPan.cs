/*
 * Keeps an orthographic camera inside panBoundaries and moves it by screen-space drags. Position
 * and TranslateInScreenCoordinates mark the view as changed, and Update also notices changes of
 * orthographic size. In a frame with a change it refits the camera and sets Active true, otherwise
 * false; CameraSetup saves the view when Active changes.
 */
using UnityEngine;

public class CameraPan : BaseController 
{
    public Camera selectedCamera;
    private Transform m_cameraTransform;
    public Rect panBoundaries;
    private float m_oldOrthographicSize;

    private bool m_changed = true;

    protected override void Start()
    {
        if (selectedCamera == null)
        {
            selectedCamera = GetComponent(typeof(Camera)) as Camera;
        }

        m_cameraTransform = selectedCamera.transform;
        m_oldOrthographicSize = selectedCamera.orthographicSize;
        FitIntoBounds();
    }

    protected override void Update()
    {
        if (m_oldOrthographicSize != selectedCamera.orthographicSize)
        {
            m_oldOrthographicSize = selectedCamera.orthographicSize;
            m_changed = true;
        }

        if (m_changed)
        {
            FitIntoBounds();
            Active = true;
            m_changed = false;
        }
        else
        {
            Active = false;
        }
    }

    public Vector3 Position
    {
        get
        {
            return m_cameraTransform.position;
        }
        // Setting refits to the bounds, which sets Position again; the equality check ends that
        // recursion once the clamped value is reached.
        set
        {
            if (m_cameraTransform.position != value)
            {
                m_cameraTransform.position = value;
                FitIntoBounds();
                m_changed = true;
            }
        }
    }

    /// <summary>
    /// The world offset between startPoint and startPoint + delta is subtracted, so the world point
    /// under the cursor stays under it as it moves.
    /// </summary>
    public void TranslateInScreenCoordinates(Vector2 startPoint, Vector2 delta, bool fitIntoBounds)
    {
        Vector3 point1 = selectedCamera.ScreenToWorldPoint(startPoint);
        Vector3 point2 = selectedCamera.ScreenToWorldPoint(startPoint + delta);
        Vector3 translateVector = point2 - point1;
        m_cameraTransform.position -= translateVector;

        if( delta != Vector2.zero )
            m_changed = true;

        if (fitIntoBounds)
        {
            FitIntoBounds();
        }

    }

    public void FitIntoBounds()
    {
        if (selectedCamera != null)
        {
            Position = GetClampedPosition(Position);
        }
    }

    /// <summary>
    /// Each border is pulled in by the camera's half extent. With x 0, width 1000, orthographic
    /// size 100 and aspect 1.5, the half width is 150, so x is clamped to 150..850. When the view
    /// is wider or taller than the bounds, that axis is pinned to the rectangle's centre.
    /// </summary>
    private Vector3 GetClampedPosition(Vector3 position)
    {
        float cameraHorizontalExtend = selectedCamera.orthographicSize * selectedCamera.aspect;
        float cameraVerticalExtend = selectedCamera.orthographicSize;

        float borderLeft = panBoundaries.x + cameraHorizontalExtend;
        float borderRight = panBoundaries.x + panBoundaries.width - cameraHorizontalExtend;
        float borderTop = panBoundaries.y + cameraVerticalExtend;
        float borderBottom = panBoundaries.y + panBoundaries.height - cameraVerticalExtend;

        if (borderLeft > borderRight)
        {
            borderLeft = borderRight = panBoundaries.center.x;
        }

        if (borderTop > borderBottom)
        {
            borderTop = borderBottom = panBoundaries.center.y;
        }

        Vector3 resultPosition = new Vector3(
            Mathf.Clamp(position.x, borderLeft, borderRight),
            Mathf.Clamp(position.y, borderTop, borderBottom),
            position.z);

        return resultPosition;
    }
}
