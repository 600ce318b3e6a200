/*
 * Shop popup that lists products in a scroll view, with a close button and up and down arrows.
 * AddProduct and AddFreeProduct each create a product prefab, append it to m_productObjects and
 * lay out all products again, which also refreshes the arrows. The arrows move m_scrollPosition,
 * the index of the top product, and scroll to that index times m_scrollStep. Adding products
 * relies on Init having created the list.
 */
using UnityEngine;
using iGUI;
using log4net;
using System.Collections.Generic;

public class iGUISmartPrefab_BuyMoneyPopup 
	: SmartObjectBase, IDialog
{
	private const int _distanceBetweenObjects = 10;

	[HideInInspector] public iGUIPanel buyMoneyPopup = null;
	[HideInInspector] public iGUIButton buyMoneyCrossButton = null;
	[HideInInspector] public iGUIButton buttonArrowUp = null;
	[HideInInspector] public iGUIButton buttonArrowDown = null;
	[HideInInspector] public iGUIScrollView productsSV = null;

    public event System.Action<IDialog> Dismissed;

	/// <summary>
	/// Index of the product scrolled to the top, between 0 and Count - 3.
	/// </summary>
	int m_scrollPosition = 0;
	/// <summary>
	/// Pixels per product row; it is 92 until UpdateObjectsPositions replaces it with the spacing
	/// plus the element height.
	/// </summary>
	int m_scrollStep = 92;

	static ILog LOG = LogManager.GetLogger(typeof(iGUISmartPrefab_BuyMoneyPopup));

	List<SmartPrefab<iGUISmartPrefab_ButtonBuyForRealObject>> m_productObjects = null;

    public iGUIElement GetRootElement()
	{
		return buyMoneyPopup;
	}
	
	protected override void Init()
	{
		// The list must exist before the visibility check below, which reads its Count; with zero
		// products both arrows start disabled.
		m_productObjects = new List<SmartPrefab<iGUISmartPrefab_ButtonBuyForRealObject>>();

		UpdateScrollButtonsVisibility();

		buyMoneyCrossButton.clickCallback += OnCrossButtonClick;
		buttonArrowUp.clickCallback += OnUpButtonClick;
		buttonArrowDown.clickCallback += OnDownButtonClick;

		buyMoneyPopup.label.text = ZennoNix.Localization.Translate("IDS_DIALOG_SHINERS_SHOP_TITLE");
	}
	
	public void OnShow()
	{
		
	}
	
	public void OnHide()
	{
		
	}

	void OnCrossButtonClick (iGUIElement caller)
	{
		if (this.Dismissed != null)
		{
			this.Dismissed(this);
		}

		GameObjectGameSingleton< AudioManager > .GetInstance().PlaySound(AudioManager.Effects.ButtonClick);
	} 

	void OnUpButtonClick(iGUIElement caller)
	{
		// Moves up by three, or by less near the top so it lands on 0; for example, from 2 it goes
		// straight to 0.
		if(m_scrollPosition > 0)
		{
			if(m_scrollPosition == 1)
			{
				m_scrollPosition --;
			} else if(m_scrollPosition == 2){
				m_scrollPosition -= 2;
			} else{
				m_scrollPosition -= 3;
			}
			ScrollToCurrentObjectIndex();
		}
		GameObjectGameSingleton< AudioManager > .GetInstance().PlaySound(AudioManager.Effects.ButtonClick);
	}
	
	void OnDownButtonClick(iGUIElement caller)
	{
		// Moves down by up to three without passing Count - 3; with 7 products, 0 goes to 3, then
		// 3 goes to 4, and at 4 it stops.
		if(m_scrollPosition < m_productObjects.Count - 3)
		{
			if(m_scrollPosition == m_productObjects.Count - 4){
				m_scrollPosition ++;
			} else if(m_scrollPosition == m_productObjects.Count - 5){
				m_scrollPosition += 2;
			} else {
				m_scrollPosition += 3;
			}
			ScrollToCurrentObjectIndex();
		}
		GameObjectGameSingleton< AudioManager > .GetInstance().PlaySound(AudioManager.Effects.ButtonClick);
	}

	void ScrollToCurrentObjectIndex ()
	{
		Vector2 vec = productsSV.scrollPosition;
		// The offset is the index times the row step; for example, index 4 with a 92-pixel step
		// scrolls to y = 368.
		vec.y = m_scrollPosition * m_scrollStep;
		productsSV.scrollTo (vec, 0.01f);
		UpdateScrollButtonsVisibility(vec.y);
	}

	void UpdateScrollButtonsVisibility ()
	{
		UpdateScrollButtonsVisibility (productsSV.scrollPosition.y);
	}

	void UpdateScrollButtonsVisibility (float y)
	{
		if (m_productObjects.Count < 4)
		{
			buttonArrowUp.enabled = false;
			buttonArrowDown.enabled = false;
			return;
		}

		buttonArrowUp.enabled = true;
		buttonArrowDown.enabled = true;

		// At the top only the down arrow responds; at or past Count - 3 only the up arrow does.
		if(m_scrollPosition  == 0)
		{
			buttonArrowUp.passive = true;
			buttonArrowDown.passive = false;
			return;
		}

		if(m_scrollPosition >= m_productObjects.Count - 3)
		{
			buttonArrowUp.passive = false;
			buttonArrowDown.passive = true;
			return;
		}

		buttonArrowUp.passive = false;
		buttonArrowDown.passive = false;
	}

	void UpdateObjectsPositions ()
	{
		int index = 0;

		productsSV.areaHeight = 0;
		
		foreach (var obj in m_productObjects)
		{
			// The gizmo layout is computed for all products and this product's slot is taken by
			// index; x is then forced to 0 to left-align it.
			Rect rect = GUIHelper.GetPositionFromGizmo(productsSV, obj.GuiElement, m_productObjects.Count, _distanceBetweenObjects)[index++];
			
			rect.x = 0;
			obj.GuiElement.setPositionAndSize(rect);

			// Every product sets the step, so the last one's height wins; the area grows by one
			// step per product.
			m_scrollStep = _distanceBetweenObjects + (int)obj.GuiElement.rect.height;
			productsSV.areaHeight += m_scrollStep;
		}

		UpdateScrollButtonsVisibility ();
	}

	public void AddProduct(int count, string price, object productId, System.Action clickCallback)
	{
		LOG.Debug("AddProduct: " + count + "/" + price);
		var product = SmartPrefab<iGUISmartPrefab_ButtonBuyForRealObject>.Create(productsSV);

		m_productObjects.Add(product);

		product.Script.SetData(count, price, () => 
		{ 
			clickCallback.Invoke();
		});

		UpdateObjectsPositions();
	}

	public void AddFreeProduct(int count, string message, System.Action clickCallback)
	{
		LOG.Debug("AddFreeProduct: " + count + "/" + message);
		var product = SmartPrefab<iGUISmartPrefab_ButtonBuyForRealObject>.Create(productsSV);
		
		m_productObjects.Add(product);

		product.Script.SetGetForFreeStyle();
		product.Script.SetData(count, message, () => 
		{ 
			clickCallback.Invoke();
		});

		UpdateObjectsPositions();
	}
}
