/*
 * Turns mouse drags around an iGUI knob into reel rotation and passes each step to listeners as an
 * angle delta. OnGUI tracks press, drag and release, turns the pointer position into an angle
 * around the knob's centre, and feeds each step to ReelForward. The knob's value-change callback,
 * wired in Init, measures the change from the last seen value and hands it to listeners added
 * through AddReelCallback. m_taped is shared by the mouse handling and ReelBack.
 */
using System;
using UnityEngine;
using iGUI;

public class iGUISmartPrefab_ReelKnobObject : SmartObjectBase
{
	public iGUI.iGUIKnob fisheryReelKnob;

	private float m_lastReelValue;
	/// <summary>
	/// Set by a MouseDown inside the hit area and cleared by MouseUp. Drag steps are applied only
	/// while it is set, and ReelBack is ignored while it is set.
	/// </summary>
	private bool m_taped = false;
	public float autorotationSpeed = 360f * 2f;

	public delegate void ReelChanged(float angleDelta);
	private event ReelChanged ReelChangedDelegate;

	public delegate void ReelTapStateChange();
	private event ReelTapStateChange ReelTap;
	private event ReelTapStateChange ReelRelease;

	override protected void	Init()
	{
		// Setup event handlers
		fisheryReelKnob.valueChangeCallback += OnReelValueChange;
	}

	public void Hide() {
		fisheryReelKnob.enabled = false;
	}

	public void Show() {
		fisheryReelKnob.enabled = true;
	}

	public void AddReelCallback(ReelChanged callback) {
		ReelChangedDelegate += callback;
	}

	public void AddReelPressCallback(ReelTapStateChange callback) {
		ReelTap += callback;
	}
	
	public void AddReelReleaseCallback(ReelTapStateChange callback) {
		ReelRelease += callback;
	}

	public void ReelForward(float degree) {
		fisheryReelKnob.setValue(fisheryReelKnob.value + degree);
		FixKnobAngles();
	}

	public void ReelBack(float degree) {
		if (!m_taped) {
			fisheryReelKnob.setValue(fisheryReelKnob.value - degree);
			FixKnobAngles();
		}
	}

	private void OnReelValueChange(iGUIElement caller)
	{
		// The delta is taken before FixKnobAngles runs, and the last value is stored after it, so
		// the next delta is measured from the normalized value.
		float knobValueDelta = fisheryReelKnob.value - m_lastReelValue;
		FixKnobAngles();
		m_lastReelValue = fisheryReelKnob.value;

		// A jump between 180 and 360 degrees in either direction is treated as a wrap-around
		// artifact and dropped, so listeners never see a sudden near-full turn.
		if (Mathf.Abs(knobValueDelta) > 180 && Mathf.Abs(knobValueDelta) < 360) {
			knobValueDelta = 0;
		}

		// Deltas of a full turn or more lose whole turns. For example, value 370 after 0 gives
		// 370, which becomes 10, while 10 after 350 gives -340, which the check above already set
		// to 0.
		while (knobValueDelta >= 360) {
			knobValueDelta -= 360;
		}
		while (knobValueDelta <= -360) {
			knobValueDelta += 360;
		}

		if (ReelChangedDelegate != null)
			ReelChangedDelegate(knobValueDelta);
	}

	private float currentAngle;
	public void OnGUI()
	{
		if (Event.current.isMouse) {
			// When mouse on reel - activate slide mode
			if (Event.current.type.Equals(EventType.MouseDown)) {
				Rect objectRect = fisheryReelKnob.rect;
				// The hit area keeps the knob's top-left corner but reaches 2000 pixels right and
				// down, so a press anywhere in that region starts a drag.
				objectRect.width = 2000;
				objectRect.height = 2000;
				if (objectRect.Contains(Event.current.mousePosition)) {
					m_taped = true;
					if (ReelTap != null) {
						ReelTap();
					}
					currentAngle = CalculateAngleFromReelPosition(Event.current.mousePosition);
				}
			}
			// When mouse up - stop slide mode
			else if (Event.current.type.Equals(EventType.MouseUp)) {
				m_taped = false;
				if (ReelRelease != null) {
					ReelRelease();
				}
			}
			// When dragging mouse - calculate angle of rotation
			else if (Event.current.type.Equals(EventType.MouseDrag) && m_taped) {
				float newAngle = CalculateAngleFromReelPosition(Event.current.mousePosition);
				float deltaAngle = newAngle - currentAngle;
				// Keeps each step within -180 to 180 across the Atan2 seam. Going from 170 to -170
				// gives -340, and adding 360 makes it a small forward step of 20.
				if (deltaAngle < -180) {
					deltaAngle += 360;
				}
				if (deltaAngle > 180) {
					deltaAngle -= 360;
				}
				currentAngle = newAngle;
				ReelForward(deltaAngle);	
			}
		}
	}

	/// <summary>
	/// Returns the pointer's angle around the knob's absolute centre in degrees, roughly -180 to
	/// 180, by scaling Atan2's radians by 360 over an approximate 2π. Because GUI y grows downward,
	/// the angle grows clockwise.
	/// </summary>
	private float CalculateAngleFromReelPosition(Vector2 mousePoint)
	{
		float pdx = mousePoint.x - ((iGUIElement)fisheryReelKnob).getAbsoluteRect().center.x;
		float pdy = mousePoint.y - ((iGUIElement)fisheryReelKnob).getAbsoluteRect().center.y;
		float curlAng = (Mathf.Atan2(pdy, pdx) * 360.0f) / (2 * 3.1416f);
		return curlAng;
	}

	public iGUI.iGUIKnob Knob()
	{
		return fisheryReelKnob;
	}

	//iGui updates values only when drag was finished
	private void FixKnobAngles()
	{
		// Whole turns are removed until the value lies within -360 to 360, so 725 becomes 365 and
		// then 5.
		while (fisheryReelKnob.value > 360) {
			fisheryReelKnob.value -= 360;
		}
		while (fisheryReelKnob.value < -360) {
			fisheryReelKnob.value += 360;
		}
	}
}
