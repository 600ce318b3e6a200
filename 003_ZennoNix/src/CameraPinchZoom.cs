/*
 * Zooms with a two-finger pinch, pivoting at the midpoint between the fingers via
 * CameraZoom.ZoomAroundPoint. It reports Active while both fingers move, which CameraSetup uses to
 * disable panning.
 */
using UnityEngine;

[RequireComponent(typeof(CameraZoom))]
public class CameraPinchZoom : BaseController 
{
    private CameraZoom m_cameraZoom;
    private CameraMouseTouchPan m_panner;

    public float speed = 40f;
    public float minPinchSpeed = 5f;

    private float m_initialDistance;
    private bool m_wasActive;
    private float m_oldDistance;

    protected override void Start()
    {
        m_cameraZoom = GetComponent<CameraZoom>();
    }

    protected override void Update()
    {
        // Any frame without exactly two touches, both in the Moved phase, resets m_wasActive, so
        // the next pinch measures its starting distance afresh.
        if (Input.touchCount == 2)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                if (Input.GetTouch(1).phase == TouchPhase.Moved)
                {
                    Touch touch0 = Input.GetTouch(0);
                    Touch touch1 = Input.GetTouch(1);

                    Vector2 touchDeltaPosition = touch0.position - touch1.position;
                    if (!m_wasActive)
                    {
                        m_initialDistance = touchDeltaPosition.magnitude;
                        m_oldDistance = m_initialDistance;

                    }
                    float newDistance = touchDeltaPosition.magnitude;
                    float deltaDistance = newDistance - m_oldDistance;

                    // The distance change divided by the mean of the two touches' frame times, in
                    // pixels per second; slower changes are ignored.
                    float pinchSpeed = (2 * Mathf.Abs(deltaDistance)) /
                                       (touch0.deltaTime + touch1.deltaTime);


                    if (pinchSpeed > minPinchSpeed)
                    {
                        // Spreading must exceed 3 pixels and closing must exceed 1 pixel before a
                        // step is applied; m_oldDistance only advances then, so smaller changes
                        // accumulate. Each pixel is 1/50 of the zoom range: spreading 10 pixels
                        // lowers Zoom by 0.2, which zooms in.
                        if (deltaDistance > CameraMouseTouchPan.MIN_MAGNITUDE)
                        {
                            Vector2 zoomCenter = (touch0.position + touch1.position) / 2;
                            float newZoom = m_cameraZoom.Zoom - deltaDistance / 50;
                            m_cameraZoom.ZoomAroundPoint(newZoom, zoomCenter);
                            m_oldDistance = newDistance;
                        }
                        else if (deltaDistance < -1 )
                        {
                            Vector2 zoomCenter = (touch0.position + touch1.position) / 2;
                            float newZoom = m_cameraZoom.Zoom - deltaDistance / 50;
                            
                            m_cameraZoom.ZoomAroundPoint(newZoom, zoomCenter);
                            m_oldDistance = newDistance;
                        }
                    }
                    m_wasActive = true;
                    Active = true;

                    return;
                }
            }
        }
        m_wasActive = false;
        Active = false;
    }
}
