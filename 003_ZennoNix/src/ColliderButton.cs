/*
 * Turns a left mouse press and release on this object's collider into a Clicked event. Both the
 * press and the release must hit the collider, and Start switches the button off when no collider
 * is attached.
 */
using System;
using UnityEngine;
using log4net;

public class ColliderButton : MonoBehaviour
{
    private static ILog LOG = LogManager.GetLogger(typeof(ColliderButton));
    
	private bool m_buttonDown;
	private bool m_active;

    public event Action<ColliderButton> Clicked;
    
	void Start()
	{
		if (collider == null) {
			m_active = false;
            LOG.Warn("Building button requires collider component");
			return;
		}

		m_active = true;
	}

	void Update()
	{
		if (!m_active)
			return;

		// Button pressed down
		if (Input.GetMouseButtonDown(0)) {
			if (IsHit()) {
				m_buttonDown = true;
			}
		}

		// Button released
		if (Input.GetMouseButtonUp(0)) {
			if(m_buttonDown) {
				if (IsHit()) {
					OnClick();
				}
				m_buttonDown = false;
			}
		}
	}

	private bool IsHit()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
        float hitDistance = 100000000;
        // The ray must reach this collider, and a second physics raycast that stops 0.01 short of
        // that hit must find nothing, so any collider in front blocks the click.
        if (collider.Raycast(ray, out hit, hitDistance) && Physics.Raycast(ray, hit.distance - 0.01f) == false)
			return true;
		return false;
	}

	private void OnClick()
	{
		if (Clicked != null)
			Clicked(this);
	}
}
