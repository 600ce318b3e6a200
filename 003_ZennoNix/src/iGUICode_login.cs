/*
 * Sets up the login screen on Start. After adjusting the screen scale, it wraps authScreen in one
 * dialog display and shares that display between two separate message containers. One container
 * goes into the authorization GUI container and the other becomes the director's messages
 * container.
 */
using log4net;
using ZennoNix;
using ZennoNix.Authorization;
using ZennoNix.Common;
using UnityEngine;
using iGUI;

public class iGUICode_login : MonoBehaviour
{
	public void Start()
	{
		LOG.Debug("Login screen.");
		ScreenProperties.AdjustScreenScale();
		ActiveOnlyDialogDisplayImpl dialogDisplay = new ActiveOnlyDialogDisplayImpl(this.authScreen);
		MessagesGUIContainer authMessagesContainer = new MessagesGUIContainer(dialogDisplay);
		AuthorizationGUIDirector.GUIContainer = new AuthorizationGUIContainer(this.root1, this.authScreen, authMessagesContainer);
		AuthorizationGUIDirector.MessagesContainer = new MessagesGUIContainer(dialogDisplay);
	}

	private static ILog LOG = LogManager.GetLogger(typeof (iGUICode_login));

	[HideInInspector]
	public iGUIImage image1;
	[HideInInspector]
	public iGUIContainer authScreen;
	[HideInInspector]
	public iGUIRoot root1;
}
