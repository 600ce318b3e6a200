/*
 * Pans the camera by dragging with mouse button 0 or, when touches exist, with the first touch,
 * passing each screen delta to CameraPan. The drag anchor m_oldMousePosition is reset on enable
 * changes, on button press and when the first finger's ID changes, so a new drag never jumps from
 * a stale point.
 */
using UnityEngine;

[RequireComponent(typeof(CameraPan))]
public class CameraMouseTouchPan : BaseController 
{
    const int INVALID_INDEX = -1;
    public const float MIN_MAGNITUDE = 3f;
    Vector3 m_oldMousePosition;
    CameraPan m_cameraPan;
    public float movementSpeed = 1f;
    private int m_oldFingerId = INVALID_INDEX;

    protected override void Start()
    {
        ResetMoveState();
        m_cameraPan = GetComponent<CameraPan>();
    }

    /// <summary>
    /// Screen positions and pixelRect are both bottom-left based, so no flip of y is needed.
    /// </summary>
    private bool IsMouseInsideField(Vector3 mousePosition)
    {
        return m_cameraPan.selectedCamera.pixelRect.Contains(mousePosition);
    }

    protected override void OnEnabledChanged()
    {
        ResetMoveState();
        base.OnEnabledChanged();
    }

    private void ResetMoveState()
    {
        m_oldFingerId = INVALID_INDEX;
        m_oldMousePosition = Input.mousePosition;
    }

    /// <summary>
    /// Moves smaller than MIN_MAGNITUDE (3 pixels) are not applied and the anchor is kept, so slow
    /// drags accumulate until they pass it; three frames of 1.5 pixels pan once by 4.5. Active is
    /// true only in frames that actually panned.
    /// </summary>
    protected override void Update()
    {
        bool newActive = false;
        if (Input.GetMouseButton(0))
        {            
            Vector3 newMousePosition = Input.mousePosition;
            if (Input.touchCount > 0)
            {
                Touch touch = Input.GetTouch(0);
                if (m_oldFingerId != touch.fingerId)
                {
                    m_oldMousePosition = touch.position;
                    m_oldFingerId = touch.fingerId;
                }
                newMousePosition = touch.position;
            }
            else
            {
                m_oldFingerId = INVALID_INDEX;
            }

            // Positions outside the camera's pixel rectangle are ignored without moving the
            // anchor.
            if (IsMouseInsideField(newMousePosition))
            {
                if (Input.GetMouseButtonDown(0))
                {
                    m_oldMousePosition = newMousePosition;
                }
                Vector3 delta = newMousePosition - m_oldMousePosition;

                if (delta.magnitude > MIN_MAGNITUDE)
                {
                    m_cameraPan.TranslateInScreenCoordinates((Vector2)m_oldMousePosition, (Vector2)delta, true);
                    m_oldMousePosition = newMousePosition;
                    newActive = true;
                }
            }
        }

        Active = newActive;
    }
}
