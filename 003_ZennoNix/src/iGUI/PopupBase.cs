/*
 * Popup shown beside an anchor rectangle, with an arrow pointing at it. Create places the popup
 * inside a new modal window whose invisible button, ordered behind the popup, dismisses it on
 * click. Show creates the popup and then positions it. SetPosition asks GetBestPosition to score
 * placements on all four sides of the anchor, moves the popup so its panel lands on the winner,
 * and shows and slides only the arrow facing the anchor. Dismiss removes the whole modal window
 * and then raises Dismissed.
 */
using System;
using UnityEngine;
using IxleNor.Common;

namespace iGUI
{
	public partial class PopupBase : global::SmartObjectBase
	{
		private enum PositionType
		{
			Left,
			Right,
			Top,
			Bottom
		}

		private static log4net.ILog LOG = log4net.LogManager.GetLogger (typeof(PopupBase));

		[NonSerialized]
		private iGUIContainer m_popup;

		[NonSerialized]
		private iGUIImage m_pointerDown;

		[NonSerialized]
		private iGUIImage m_pointerLeft;

		[NonSerialized]
		private iGUIImage m_pointerRight;

		[NonSerialized]
		private iGUIImage m_pointerUp;

		[NonSerialized]
		private iGUIPanel m_panel;

		private Rect m_anchorRect;

		/// <summary>
		/// The gap kept between an arrow and the panel corner, plus the arrow sizes, is multiplied
		/// by dpiScale in Init.
		/// </summary>
		private float m_topBottomArrowXOffset;

		private Vector2 m_topBottomArrowSize;

		private float m_leftRightArrowYOffset;

		private Vector2 m_leftRightArrowSize;

		private iGUIButton m_closeButton;

		private iGUIWindow m_modalWindow;

		public event SmartObjectEventHandler Dismissed;

		public static SmartPrefab<T> Create<T>() where T : PopupBase
		{
			iGUIWindow modalWindow = iGUIRoot.instance.addElement<iGUIWindow> (new Rect (0, 0, 1, 1));
			modalWindow.style = new GUIStyle ();
			modalWindow.bringToFrontLate ();
			modalWindow.isModal = true;
			modalWindow.autoPadding = false;
			modalWindow.padding = new RectOffset (0, 0, 0, 0);

			// At order 0 the button sits under the container at order 1, so clicks that miss the
			// popup reach it and dismiss through SetContainerWindow.
			iGUIButton modalButton = modalWindow.addElement<iGUIButton> (new Rect (0, 0, 1, 1));
			modalButton.style = new GUIStyle ();
			modalButton.setOrder (0);
			modalButton.setPositionAndSize (new Rect (0, 0, 1, 1));

			iGUIContainer container = modalWindow.addElement<iGUIContainer> (new Rect (0, 0, 1, 1));
			container.setOrder (1);

			SmartPrefab<T> popup = SmartPrefab<T>.Create (container);
			popup.Script.SetContainerWindow (modalWindow, modalButton);

			return popup;
		}

		public static SmartPrefab<T> Show<T>(Rect anchorRect) where T : PopupBase
		{
			SmartPrefab<T> popupContainer = PopupBase.Create<T>();
			popupContainer.Script.SetPosition(anchorRect);	
			return popupContainer;
		}

		protected override void Init ()
		{
			BindComponents (out m_popup,
			                out m_pointerLeft,
			                out m_pointerRight,
			                out m_pointerUp,
			                out m_pointerDown,
			                out m_panel,
							out m_topBottomArrowSize,
							out m_topBottomArrowXOffset,
							out m_leftRightArrowSize,
							out m_leftRightArrowYOffset);

			// The arrow metrics arrive unscaled from BindComponents and are scaled in place here,
			// which is what SetPosition relies on.
			var dpiScale = m_popup.root.dpiScale;
			m_topBottomArrowXOffset *= dpiScale;
			m_topBottomArrowSize *= dpiScale;
			m_leftRightArrowYOffset *= dpiScale;
			m_leftRightArrowSize *= dpiScale;
		}

		public void SetContainerWindow(iGUIWindow modalWindow, iGUIButton closeButton)
		{
			this.m_modalWindow = modalWindow;
			this.m_closeButton = closeButton;

			this.m_closeButton.clickCallback += new iGUIEventCallback (closeButton_click);
		}

		void closeButton_click (iGUIElement caller)
		{
			Dismiss ();
		}

		public void Dismiss()
		{
			// Removing the modal window takes the popup and the backdrop button with it, and
			// Dismissed is raised afterwards.
			m_modalWindow.GetParentContainer().removeElement(m_modalWindow);
			OnDismiss();
		}

		protected virtual void OnDismiss()
		{
			if (Dismissed != null)
			{
				Dismissed(this);
			}
		}
	
		public void SetPosition (Rect anchorRect)
		{
			// A non-Free layout only produces a warning; positioning still proceeds.
			if (m_popup.GetParentContainer ().layout != iGUILayout.Free) {
				LOG.Warn ("Parent container should have Free layout to show popup properly");
				LOG.WarnFormat ("Parent container should have Free layout to show popup properly.\ncontainer:{0} layout:{1}", m_popup.GetParentContainer (), m_popup.GetParentContainer ().layout);
			}

			m_anchorRect = anchorRect;

			var screenRect = m_popup.root.getAbsoluteRect ();
			var popupRect = m_popup.getAbsoluteRect ();

			var panelRect = m_panel.getAbsoluteRect ();

			PositionType curPositionType;
			var targetPopupRect = GetBestPosition (panelRect, anchorRect, screenRect, out curPositionType, m_leftRightArrowSize.x, m_leftRightArrowSize.y, m_leftRightArrowYOffset, m_topBottomArrowSize.x, m_topBottomArrowSize.y, m_topBottomArrowXOffset);

			// The panel may not sit at the popup root's origin, so the root is shifted by that
			// offset to make the panel land on the target. For example, with the panel 12 px right
			// of the root and a target x of 300, the root goes to 288.
			var offsetToMain = new Vector2 (panelRect.x - popupRect.x, panelRect.y - popupRect.y);
			var curDelta = new Vector2 (targetPopupRect.x - offsetToMain.x, targetPopupRect.y - offsetToMain.y);

			var container = m_popup.container as iGUIContainer;
			m_popup.SetPositionFixed (container.PointToClient (curDelta));

			m_pointerLeft.setEnabled (false);
			m_pointerRight.setEnabled (false);
			m_pointerUp.setEnabled (false);
			m_pointerDown.setEnabled (false);

			iGUIElement curPointer = null;
			// The arrow shown sits on the panel side facing the anchor, so a popup placed Left of
			// the anchor uses its right pointer.
			switch (curPositionType) {
			case PositionType.Left:
				curPointer = m_pointerRight;
				break;
			case PositionType.Right:
				curPointer = m_pointerLeft;
				break;
			case PositionType.Top:
				curPointer = m_pointerDown;
				break;
			case PositionType.Bottom:
				curPointer = m_pointerUp;
				break;
			}
			curPointer.setEnabled (true);

			var pointerContainer = curPointer.GetParentContainer ();
			var curPositionScreen = pointerContainer.PointToScreen (curPointer.positionAndSize.GetPosition ());

			var targetX = curPositionScreen.x;
			var targetY = curPositionScreen.y;

			switch (curPositionType) {
			case PositionType.Left:
			case PositionType.Right:
				// The arrow is centred on the overlap between the anchor's span and the part of
				// the panel edge it may use (the edge minus the offset and half the arrow). For
				// example, with anchor y 100..140, panel y 80..280, offset 10 and arrow height 20,
				// the range is 100..140 and targetY = 120 - 10 = 110.
				var minPointerY = Mathf.Max (anchorRect.yMin, targetPopupRect.yMin + m_leftRightArrowYOffset + m_leftRightArrowSize.y / 2);
				var maxPointerY = Mathf.Min (anchorRect.yMax, targetPopupRect.yMax - m_leftRightArrowYOffset - m_leftRightArrowSize.y / 2);
				targetY = (maxPointerY + minPointerY) / 2 - m_leftRightArrowSize.y / 2;
				break;
			case PositionType.Top:
			case PositionType.Bottom:
				var minPointerX = Mathf.Max (anchorRect.xMin, targetPopupRect.xMin + m_topBottomArrowXOffset + m_topBottomArrowSize.x / 2);
				var maxPointerX = Mathf.Min (anchorRect.xMax, targetPopupRect.xMax - m_topBottomArrowXOffset - m_topBottomArrowSize.x / 2);
				targetX = (maxPointerX + minPointerX) / 2 - m_topBottomArrowSize.x / 2;
				break;
			}

			var targetPositionScreen = new Vector2 (targetX, targetY);

			// The target was computed in screen space, so it is converted back into the pointer
			// container's coordinates.
			var targetPositionClient = pointerContainer.PointToClient (targetPositionScreen);

			curPointer.setPosition (targetPositionClient);
		}

		/// <summary>
		/// Scores 36 candidates, nine along each side, and returns the best. The comparison is
		/// strict, so on a tie the earlier side wins, in the order Right, Left, Top, Bottom.
		/// </summary>
		static Rect GetBestPosition (
			Rect panelRect,
			Rect anchorRect,
			Rect screenRect,
			out PositionType positionType,

			float leftRightArrowWidth,
			float leftRightArrowHeight,
			float leftRightArrowYOffset,

			float topBottomArrowWidth,
			float topBottomArrowHeight,
			float topBottomArrowXOffset
		)
		{
			// At minPanelY the panel's bottom sits arrow height plus offset below the anchor's
			// top; at maxPanelY its top sits that much above the anchor's bottom. Either way the
			// arrow can still touch the anchor, and minPanelX and maxPanelX do the same
			// horizontally.
			var minPanelY = anchorRect.yMin - panelRect.height + leftRightArrowHeight + leftRightArrowYOffset;
			var maxPanelY = anchorRect.yMax - leftRightArrowHeight - leftRightArrowYOffset;

			var minPanelX = anchorRect.xMin - panelRect.width + topBottomArrowWidth + topBottomArrowXOffset;
			var maxPanelX = anchorRect.xMax - topBottomArrowWidth - topBottomArrowXOffset;

			// Dividing by the panel's own area makes a fully on-screen candidate score 1000 for
			// visibility.
			var totalArea = MathHelper.GetArea (panelRect);
			float maxScore = Single.MinValue;
			var targetRect = new Rect (0, 0, 0, 0);
			positionType = PositionType.Right;

			float sideBonus;

			// Side bonuses of 4, 3, 2 and 1 only separate near-ties.
			sideBonus = 4;
			for (var i = 0; i < 9; i++) {
				// Each side keeps the panel an arrow's width or height clear of the anchor: Right
				// starts past xMax, Left ends before xMin, Top ends above yMin, and Bottom starts
				// below yMax.
				var curX =  
                        anchorRect.xMax + leftRightArrowWidth;
				// As i runs from 0 to 8, the range is split into eight equal steps, with i = 4 at
				// the middle.
				var curY = minPanelY + i * (maxPanelY - minPanelY) / 8;
				var curRect = new Rect (curX, curY, panelRect.width, panelRect.height);
				var visibleArea = 1000 * MathHelper.GetIntersectionArea (curRect, screenRect) / totalArea;
				// The centre candidate gets 40, dropping by 10 per step to 0 at both ends, so a
				// fully visible centred Right placement scores 1000 + 40 + 4 = 1044.
				var distanceScore = 10 * (4 - Math.Abs (i - 4));
				var actualScore = visibleArea + distanceScore + sideBonus;
				if (actualScore > maxScore) {
					maxScore = actualScore;
					targetRect = curRect;
					positionType = PositionType.Right;
				}
			}

			sideBonus = 3;
			for (var i = 0; i < 9; i++) {
				var curX = anchorRect.xMin - leftRightArrowWidth - panelRect.width;
				var curY = minPanelY + i * (maxPanelY - minPanelY) / 8;
				var curRect = new Rect (curX, curY, panelRect.width, panelRect.height);
				var visibleArea = 1000 * MathHelper.GetIntersectionArea (curRect, screenRect) / totalArea;
				var distanceScore = 10 * (4 - Math.Abs (i - 4));
				var actualScore = visibleArea + distanceScore + sideBonus;
				if (actualScore > maxScore) {
					maxScore = actualScore;
					targetRect = curRect;
					positionType = PositionType.Left;
				}
			}

			sideBonus = 2;
			for (var i = 0; i < 9; i++) {
				var curX = minPanelX + i * (maxPanelX - minPanelX) / 8;
				var curY =  
                        anchorRect.yMin - topBottomArrowHeight - panelRect.height;
				var curRect = new Rect (curX, curY, panelRect.width, panelRect.height);
				var visibleArea = 1000 * MathHelper.GetIntersectionArea (curRect, screenRect) / totalArea;
				var distanceScore = 10 * (4 - Math.Abs (i - 4));
				var actualScore = visibleArea + distanceScore + sideBonus;
				if (actualScore > maxScore) {
					maxScore = actualScore;
					targetRect = curRect;
					positionType = PositionType.Top;
				}
			}

			sideBonus = 1;
			for (var i = 0; i < 9; i++) {
				var curX = minPanelX + i * (maxPanelX - minPanelX) / 8;
				var curY = 
                    anchorRect.yMax + topBottomArrowHeight;
				var curRect = new Rect (curX, curY, panelRect.width, panelRect.height);
				var visibleArea = 1000 * MathHelper.GetIntersectionArea (curRect, screenRect) / totalArea;
				var distanceScore = 10 * (4 - Math.Abs (i - 4));
				var actualScore = visibleArea + distanceScore + sideBonus;
				if (actualScore > maxScore) {
					maxScore = actualScore;
					targetRect = curRect;
					positionType = PositionType.Bottom;
				}
			}

			return targetRect;
		}
	}
}
