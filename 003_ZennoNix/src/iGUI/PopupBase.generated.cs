//
// Generated half of PopupBase: the components the popup prefab scripts bind.
//
using UnityEngine;

namespace iGUI
{
	public partial class PopupBase
	{
		/// <summary>
		/// Hands Init the popup's parts: the container moved to place the popup, the four arrow
		/// images, the panel the arrows point from, and the sizes of the top/bottom and left/right
		/// arrows with their offsets from the panel's corners. A popup prefab script overrides this
		/// with its designer fields; by default the container is the smart object's own element, the
		/// arrows the first four images (left, right, up, down), the panel the first panel, the
		/// sizes the arrows' own and the offsets 0.
		/// </summary>
		protected virtual void BindComponents(out iGUIContainer popup,
		                                      out iGUIImage pointerLeft,
		                                      out iGUIImage pointerRight,
		                                      out iGUIImage pointerUp,
		                                      out iGUIImage pointerDown,
		                                      out iGUIPanel panel,
		                                      out Vector2 topBottomArrowSize,
		                                      out float topBottomArrowXOffset,
		                                      out Vector2 leftRightArrowSize,
		                                      out float leftRightArrowYOffset)
		{
			iGUIImage[] images = GetComponentsInChildren<iGUIImage>();
			popup = GetComponent<iGUIContainer>();
			pointerLeft = images.Length > 0 ? images[0] : null;
			pointerRight = images.Length > 1 ? images[1] : null;
			pointerUp = images.Length > 2 ? images[2] : null;
			pointerDown = images.Length > 3 ? images[3] : null;
			panel = GetComponentInChildren<iGUIPanel>();
			topBottomArrowSize = pointerUp != null ? new Vector2(pointerUp.rect.width, pointerUp.rect.height) : Vector2.zero;
			topBottomArrowXOffset = 0;
			leftRightArrowSize = pointerLeft != null ? new Vector2(pointerLeft.rect.width, pointerLeft.rect.height) : Vector2.zero;
			leftRightArrowYOffset = 0;
		}
	}
}
