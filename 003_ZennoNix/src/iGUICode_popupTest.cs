/*
 * Adds a randomly sized image where the user clicks on panel1 or container1, then opens an action
 * sheet popup at that image. Update checks for a left mouse press, and OnGUI refreshes root1 on
 * each GUI pass. ShowPopup converts the click into the container's coordinates before adding the
 * image.
 */
using iGUI;
using UnityEngine;

public class iGUICode_popupTest : MonoBehaviour
{
	// Get statics and init
	private void Awake()
	{
		iGUICode_popupTest.instance = this;
	}

	private void OnGUI()
	{
		root1.refresh();
	}

	private void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			LOG.Debug(iGUIRoot.mouseOverElement);
			// Only clicks directly over panel1 or container1 qualify; the as-cast skips the popup
			// if that element is not an iGUIContainer.
			if (iGUIRoot.mouseOverElement == panel1 || iGUIRoot.mouseOverElement == container1)
			{
				iGUIContainer container = iGUIRoot.mouseOverElement as iGUIContainer;
				if (container != null)
				{
					this.ShowPopup(iGUIRoot.mousePositionGUI, container);
				}
			}
		}
	}

	public static iGUICode_popupTest getInstance()
	{
		return iGUICode_popupTest.instance;
	}

	private void ShowPopup(Vector2 clickPoint, iGUIContainer container)
	{
		Vector2 clientPoint = container.PointToClient(clickPoint);
		// Width and height each fall between 10 and 100: Random.value, from 0 to 1, times 90 plus
		// 10, so 0.5 gives 55.
		Rect buttonPosition = new Rect(clientPoint.x, clientPoint.y, UnityEngine.Random.value * 90f + 10f, UnityEngine.Random.value * 90f + 10f);
		LOG.Debug("buttonPosition: " + buttonPosition);
		iGUIImage button = container.addElement<iGUIImage>();
		button.image = (Resources.Load("_MiscIcons/fisher", typeof(Texture2D)) as Texture2D);
		button.SetPositionAndSizeFixed(buttonPosition);
		// The popup is placed from the image's absolute rect, not the container-local rect used to
		// position the image.
		PopupBase.Show<iGUISmartPrefab_ActionSheet>(button.getAbsoluteRect());
	}

	private static iGUICode_popupTest instance;

	[HideInInspector]
	public iGUIPanel panel1;
	[HideInInspector]
	public iGUIContainer container1;
	[HideInInspector]
	public iGUIRoot root1;

	private static log4net.ILog LOG = log4net.LogManager.GetLogger(typeof (iGUICode_popupTest));
}
