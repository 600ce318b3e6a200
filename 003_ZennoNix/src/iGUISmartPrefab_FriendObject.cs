/*
 * Draws one friend slot in one of three states set by the public methods. A neighbour slot shows a
 * name, attraction and level. A requested-friend slot raises PendingFriendClicked with its id when
 * tapped. An empty slot's add-friend button runs an action supplied by the caller. Init hides the
 * name, level and attraction widgets until a state is set and wires the main button to
 * OnButtonClick. Every state setter rewrites the add-friend button's handler and the pending id,
 * so the last call decides how the slot behaves.
 */
using ZennoNix;
using ZennoNix.Catalog;
using ZennoNix.UserProfile;
using iGUI;
using log4net;
using System;
using UnityEngine;


using ZennoNix.Catalog.XMLModel;

public class iGUISmartPrefab_FriendObject : SmartObjectBase
{
	#region Fields
	[HideInInspector]
	public iGUIImageProxy portraitImageProxy;
	[HideInInspector]
	public iGUILabel attractionLevelLabel;
	[HideInInspector]
	public iGUILabel levelLabel;
	[HideInInspector]
	public iGUILabel nameLabel;
	[HideInInspector]
	public iGUIButton button;
	[HideInInspector]
	public iGUIContainer addFriendButtonContainer;
	[HideInInspector]
	public iGUIButton addFriendButton;
	[HideInInspector]
	public iGUIImage attractionLevelIconImage;
	[HideInInspector]
	public iGUIImage visitorsIconImage;
	[HideInInspector]
	public iGUIImage levelIconImage;
	[HideInInspector]
	public iGUIContainer friend;
	[HideInInspector]
	public iGUIImage bgImage;
	[HideInInspector]
	public iGUILabel ButtonLabel;
	[HideInInspector]
	public iGUIImage imageFront;
	[HideInInspector]
	public iGUIImage imageFrontEmpty;
	[HideInInspector]
	public iGUIPanel requestedObject;
	[HideInInspector]
	public iGUILabel labelRequested;
	#endregion

	#region Private fields
	/// <summary>
	/// Non-empty only in the requested-friend state, and OnButtonClick raises PendingFriendClicked
	/// only when it holds an id.
	/// </summary>
	string		m_pendingFriendFbId;
	iGUIImageProxy m_avatarImageProxy;
	#endregion 

	#region Private properties
	private static ILog LOG = LogManager.GetLogger(typeof(iGUISmartPrefab_FriendObject));
	#endregion 

	#region Delegates
	public event Action<string> PendingFriendClicked;
	#endregion
	
	#region Public properties
	/// <summary>
	/// Set from fbID by SetCommonProperties. SetEmpty and UpdateRequestedFriend2Neighbour leave the
	/// previous value in place.
	/// </summary>
	public string UserID
	{
		get;
		private set;
	}
	#endregion

	#region Protected methods
	protected override void Init()
    {
		m_pendingFriendFbId = string.Empty;
	    attractionLevelIconImage.enabled = false;
	    visitorsIconImage.enabled = false;
	    levelIconImage.enabled = false;
	    attractionLevelLabel.enabled = false;
	    levelLabel.enabled = false;
	    nameLabel.enabled = false;
		button.clickCallback += OnButtonClick;
	}
	#endregion

	#region Private methods
	void OnButtonClick(iGUIElement caller)
	{
		LOG.Debug("FriendObject clicked, pendingFriendFbId: "+m_pendingFriendFbId);
		// Taps do nothing without a subscriber or a pending id, so neighbour and empty slots
		// ignore the main button.
		if ((null != PendingFriendClicked) && !m_pendingFriendFbId.Equals(string.Empty))
		{
			PendingFriendClicked(m_pendingFriendFbId);
		}
	}
	#endregion
	
	#region Public methods
	public void SetNeighbour(string avatarUrl, string fbID, string name, int attraction, int level)
	{
		SetCommonProperties(avatarUrl, fbID);
		SetNeighbourProperties(name, attraction, level);
		
		m_pendingFriendFbId = string.Empty;
		addFriendButtonContainer.enabled = false;
		// Assigning null drops any add-friend handler left from an earlier SetEmpty call.
		addFriendButton.clickCallback = null;
	}

	/// <summary>
	/// Turns a requested slot into a neighbour while keeping its avatar and UserID, since
	/// SetCommonProperties is not called here.
	/// </summary>
	public void UpdateRequestedFriend2Neighbour(string name, int attraction, int level)		                         
	{
		SetNeighbourProperties(name, attraction, level);
		
		m_pendingFriendFbId = string.Empty;
		addFriendButtonContainer.enabled = false;
		addFriendButton.clickCallback = null;
	}
	
	public void SetRequestedFriend(string avatarUrl, string fbID)
	{
		SetCommonProperties(avatarUrl, fbID);

		m_pendingFriendFbId = fbID;
		addFriendButtonContainer.enabled = false;
		addFriendButton.clickCallback = null;
		requestedObject.enabled = true;
	}
	
	public void SetEmpty(Action clickCallback)
	{
		m_pendingFriendFbId = string.Empty;
		portraitImageProxy.enabled 		= false;
		imageFront.enabled 				= false;
		requestedObject.enabled 		= false;
		imageFrontEmpty.enabled			= true;
		
		addFriendButtonContainer.enabled= true;
		// The handler replaces any previous one rather than adding to it, and a null action is
		// tolerated at tap time.
		addFriendButton.clickCallback = delegate(iGUIElement sender) {
			if (clickCallback != null)
			{
				clickCallback();
			}
		};
	}
	
	private void SetCommonProperties(string avatarUrl, string fbID)
	{
        portraitImageProxy.enabled 		= true;
        imageFront.enabled 				= true;
        imageFrontEmpty.enabled			= false;
        
		UserID = fbID;
		// fbID must not be null, because Equals is called on it. An id equal to the
		// standard-friend constant gets the bundled default_friend image instead of a URL
		// download.
		if (!UserID.Equals(CatalogManager.Shared.ConstantsManager.GetStringConstant("const.standard_friend")))
		{
			portraitImageProxy.LoadImageFromURL(avatarUrl, iGUIImageProxy.AnchorPosition.Center,
			                                    iGUIImageProxy.ScaleMode.ScaleAndCrop, delegate {
				portraitImageProxy.enabled 		= false;
		        imageFront.enabled 				= false;
		        imageFrontEmpty.enabled			= true;
        	});
		}
		else
		{
			portraitImageProxy.LoadImageFromResources("default_friend", iGUIImageProxy.AnchorPosition.Center,
			                                          iGUIImageProxy.ScaleMode.NoScale);
		}
	}
	
	private void SetNeighbourProperties(string name, int attraction, int level)
	{
		requestedObject.enabled = false;
		addFriendButtonContainer.enabled = false;
		
		attractionLevelIconImage.enabled = true;
		attractionLevelLabel.enabled = true;
		attractionLevelLabel.label.text = attraction.ToString();
		levelIconImage.enabled = true;
		levelLabel.enabled = true;
		levelLabel.label.text = level.ToString();
		
		SetName(name);
	}
	
	private void SetName(string name)
	{
		nameLabel.enabled = true;

		// Only the first space-separated word is shown, so "First Last" becomes "First", and an
		// empty name gives an empty label.
		nameLabel.label.text = name.Split(' ')[0];
	}
	#endregion
}
