//
// THIS FILE IS AUTO-GENERATE BY IGUI EDITOR.
// MODIFICATIONS TO THIS FILE RUN THE RISK OF BEING OVER-WRITTEN AT ANY TIME.
//
using UnityEngine;
using System;
using System.Collections.Generic;
using iGUI;
using ZennoNix;

/// <summary>
/// Shows a horizontally scrolling strip of friend slots in three groups: neighbours first, then
/// pending requests, then empty placeholders that invite adding a friend. Init creates the lists,
/// sizes the slot count from the scroll view's width and wires the four scroll buttons. The public
/// Set, Add, Remove and Make methods change the lists and then call UpdateObjectsPositions, which
/// tops up the placeholders, lays every slot out and refreshes the buttons. m_scrollPosition holds
/// the index of the first visible slot: the one-step buttons move it by a page of SlotsCount, the
/// page buttons jump to the start or end, and ScrollToCurrentObjectIndex turns it into a pixel
/// offset. Clicks on pending requests are passed on through PendingFriendClicked.
/// </summary>
public class iGUISmartPrefab_FriendsPanel : SmartObjectBase {
    /// <summary>
    /// Data for one slot. The two-argument constructor, used for pending requests, leaves Name null
    /// and Attraction and Level at zero.
    /// </summary>
    public class FriendDescription {
        public FriendDescription(string avatarUrl, string id){
            AvatarUrl = avatarUrl;
            ID = id;
        }
        
        public FriendDescription(string avatarUrl, string fbID, string name, int attraction, int level){
            AvatarUrl = avatarUrl;
            ID = fbID;
            Name = name;
            Attraction = attraction;
            Level = level;
        }

        public string AvatarUrl { get; private set; }
        public string ID { get; private set; }
        public string Name { get; private set; }
        public int Attraction { get; private set; }
        public int Level { get; private set; }

        /// <summary>
        /// object.ToString supplies the type name, so log lines read as the class name followed by
        /// /ID/Name.
        /// </summary>
        public override string ToString() {
            return base.ToString() + "/" + ID + "/" + Name;
        }
    }

    public event Action<string> PendingFriendClicked;
    public event Action AddFriendClicked;

    /// <summary>
    /// Number of slots that fit across friendsSV at once, and also the page size the scroll buttons
    /// move by.
    /// </summary>
    public int SlotsCount{ get; private set; }

#region HIDE_SMART_PREFAB
    [HideInInspector]
    public iGUIButton friendsNextPageButton;

    [HideInInspector]
    public iGUIButton friendsOneNextButton;

    [HideInInspector]
    public iGUIButton friendsOnePrevButton;

    [HideInInspector]
    public iGUIButton friendsPrevPageButton;

    [HideInInspector]
    public iGUIPanel friendsPanel;

    [HideInInspector]
    public iGUIContainer friendsPrevPageButtonContainer;

    [HideInInspector]
    public iGUIContainer friendsNextPageButtonContainer;

    [HideInInspector]
    public iGUIContainer friendsOneNextButtonContainer;

    [HideInInspector]
    public iGUIContainer friendsOnePrevButtonContainer;

    [HideInInspector]
    public iGUIScrollView friendsSV;
#endregion
    #region constants

    private const int _friendObjectWidth = 81;
    private const int m_initialDistanceBetweenObjects = 2;

    #endregion

    #region attributes
    
    /// <summary>
    /// Gap in pixels between slots, recomputed by CalculateSlotsCount to spread the leftover width.
    /// </summary>
    private int m_distanceBetweenObjects;
    /// <summary>
    /// Pixel width of one slot plus the gap. UpdateObjectsPositions overwrites it from the laid-out
    /// slot width, so the starting value holds only until the first layout.
    /// </summary>
    private int m_scrollStep = 92;
    /// <summary>
    /// Index of the first visible slot, which the button handlers keep between 0 and
    /// GetObjectsCount() - SlotsCount.
    /// </summary>
    private int m_scrollPosition;

    /// <summary>
    /// Placeholder slots that invite adding a friend; the layout places them after all real
    /// friends.
    /// </summary>
    private List<SmartPrefab<iGUISmartPrefab_FriendObject>> m_emptyObjects;
    private List<SmartPrefab<iGUISmartPrefab_FriendObject>> m_requestedFriendsObjects;
    private List<SmartPrefab<iGUISmartPrefab_FriendObject>> m_neighbourObjects;
    
    private static log4net.ILog LOG = log4net.LogManager.GetLogger(typeof(iGUISmartPrefab_FriendsPanel));
    #endregion

    #region properties

    #endregion

    #region properties related methods
    
    #endregion

    protected override void Init ()
    {
        m_emptyObjects = new List<SmartPrefab<iGUISmartPrefab_FriendObject>>();    
        m_requestedFriendsObjects = new List<SmartPrefab<iGUISmartPrefab_FriendObject>>();
        m_neighbourObjects = new List<SmartPrefab<iGUISmartPrefab_FriendObject>>();
    
        // The slot count must be known before any layout, and the lists above must exist because
        // the button update reads their counts.
        CalculateSlotsCount();
        this.friendsOnePrevButton.clickCallback += OnPreviousButtonClick;
        this.friendsOneNextButton.clickCallback += OnNextButtonClick;
        this.friendsPrevPageButton.clickCallback += OnStartButtonClick;
        this.friendsNextPageButton.clickCallback += OnEndButtonClick;

        // With the lists still empty, this normally disables the buttons until friends are set.
        UpdateScrollButtonsVisibility();
    }

    /// <summary>
    /// Fits as many 81-pixel slots as the view allows, then drops slots while the leftover width
    /// can't give each slot a 2-pixel gap, then spreads the leftover evenly over the SlotsCount - 1
    /// gaps. Example: width 480 gives Floor(480/81) = 5; the leftover 75 is not below 10, so 5
    /// slots stay and the gap is Floor(75/4) = 18.
    /// </summary>
    private void CalculateSlotsCount() {
        /* Formila...
         * SlotsCount = Floor(ScrollsAreWidth / _friendObjectWidth)
         * while (ScrollsAreWidth - _friendObjectWidth * SlotsCount < m_distanceBetweenObjects * SlotsCount){
         *    SlotsCount-- 
         * } 
         * m_distanceBetweenObjects = Floor((ScrollsAreWidth - _friendObjectWidth * SlotsCount) / (SlotsCount - 1))
         */
        m_distanceBetweenObjects = m_initialDistanceBetweenObjects;
        SlotsCount = (int) Math.Floor (this.friendsSV.rect.width / (float)_friendObjectWidth);
        // Example: width 490 first gives 6 slots with leftover 4, which is below 12, so the count
        // drops to 5 with leftover 85, and the gap becomes Floor(85/4) = 21.
        while (this.friendsSV.rect.width - _friendObjectWidth * SlotsCount < m_distanceBetweenObjects * SlotsCount) {
            SlotsCount--;
        }
        m_distanceBetweenObjects = (int)System.Math.Floor((this.friendsSV.rect.width - _friendObjectWidth * SlotsCount) / (float)(SlotsCount - 1));
        LOG.Debug (string.Format ("CalculateSlotsCount: Slots({0}), m_distanceBetweenObjects({1})", SlotsCount, m_distanceBetweenObjects));
    }

    /// <summary>
    /// Jumps to the first slot; the click sound plays even when the strip is already there.
    /// </summary>
    private void OnStartButtonClick(iGUIElement caller) {
        m_scrollPosition = 0;
        ScrollToCurrentObjectIndex ();

        GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.ButtonClick);
    }

    /// <summary>
    /// Moves so that the last page fills the view; for example, 10 slots with 4 per page puts slot
    /// 6 first. Nothing moves when everything already fits.
    /// </summary>
    private void OnEndButtonClick(iGUIElement caller) {
        if (GetObjectsCount () > SlotsCount) {
            m_scrollPosition = GetObjectsCount() - SlotsCount;
            ScrollToCurrentObjectIndex ();
        }
        GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.ButtonClick);
    }
    
    /// <summary>
    /// Moves back one page and clamps at 0; with 4 per page it goes from 6 to 2, then from 2 to 0.
    /// </summary>
    private void OnPreviousButtonClick(iGUIElement caller) {
        if (m_scrollPosition > 0) {
            if (m_scrollPosition < SlotsCount) {
                m_scrollPosition = 0;
            }
            else{
                m_scrollPosition -= SlotsCount;
            }
            
            ScrollToCurrentObjectIndex ();
        }
        
        GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.ButtonClick);
    }
    
    /// <summary>
    /// Moves forward one page but never past GetObjectsCount() - SlotsCount, so the last page is
    /// always full. Example with 10 slots and 4 per page: from 0, which is not above 10 - 8 = 2, it
    /// steps to 4; from 4, which is above 2, it snaps to 6.
    /// </summary>
    private void OnNextButtonClick(iGUIElement caller) {
        if (m_scrollPosition < GetObjectsCount() - SlotsCount) {
            if (m_scrollPosition > GetObjectsCount() - 2 * SlotsCount) {
                m_scrollPosition = GetObjectsCount() - SlotsCount;
            }
            else{
                m_scrollPosition += SlotsCount;
            }
            
            ScrollToCurrentObjectIndex();
        }
        
        GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.ButtonClick);
    }
    
    /// <summary>
    /// Converts the slot index to pixels with m_scrollStep and keeps the vertical offset; index 6
    /// with a step of 92 gives x = 552. It then refreshes the buttons for the new position.
    /// </summary>
    private void ScrollToCurrentObjectIndex() {
        Vector2 position = this.friendsSV.scrollPosition;
        position.x = m_scrollPosition * m_scrollStep;
        this.friendsSV.scrollTo(position, 0.01f);
        
        UpdateScrollButtonsVisibility();
    }

    /// <summary>
    /// When everything fits on one page, all four buttons are disabled. Otherwise all are enabled,
    /// and the ones that would move past the start or the end are marked passive.
    /// </summary>
    private void UpdateScrollButtonsVisibility() {
        if (GetObjectsCount() <= SlotsCount) {
            this.friendsOnePrevButton.enabled = false;
            this.friendsOneNextButton.enabled = false;
            this.friendsPrevPageButton.enabled = false;
            this.friendsNextPageButton.enabled = false;
        }
        else{
            this.friendsOnePrevButton.enabled = true;
            this.friendsOneNextButton.enabled = true;
            this.friendsPrevPageButton.enabled = true;
            this.friendsNextPageButton.enabled = true;
            
            if (m_scrollPosition == 0) {
                this.friendsOnePrevButton.passive = true;
                this.friendsOneNextButton.passive = false;
                this.friendsPrevPageButton.passive = true;
                this.friendsNextPageButton.passive = false;    
            }
            else if (m_scrollPosition >= GetObjectsCount() - SlotsCount) {
                this.friendsOnePrevButton.passive = false;
                this.friendsOneNextButton.passive = true;
                this.friendsPrevPageButton.passive = false;
                this.friendsNextPageButton.passive = true;   
            }
            else{
                this.friendsOnePrevButton.passive = false;
                this.friendsOneNextButton.passive = false;
                this.friendsPrevPageButton.passive = false;
                this.friendsNextPageButton.passive = false;
            }
        }
    }
    
    /// <summary>
    /// Keeps at least one placeholder and enough to fill a page, so the total becomes max(real + 1,
    /// SlotsCount): with 4 slots and 2 friends there are 2 placeholders, and with 7 friends there
    /// is 1. The strip width is then rebuilt from zero by adding one step per slot.
    /// </summary>
    private void UpdateObjectsPositions() {
        int remainingSlotsCount = Math.Max (1, SlotsCount - (m_requestedFriendsObjects.Count + m_neighbourObjects.Count));
        SetEmptyPanelObjectsCount (remainingSlotsCount);
        friendsSV.areaWidth = 0;

        // Places each slot of a group at its overall index, counting on from startIndex, using
        // rects that GUIHelper computes for the full slot count, and pins each slot to the top of
        // the view.
        Action<List<SmartPrefab<iGUISmartPrefab_FriendObject>>, int> setPositions = (objects, startIndex) => {
            int index = 0;
            foreach (SmartPrefab<iGUISmartPrefab_FriendObject> friendObject in objects) {
                Rect rect = GUIHelper.GetPositionFromGizmo(friendsSV, friendObject.GuiElement, GetObjectsCount(), m_distanceBetweenObjects, true, false)[startIndex + index++];
                rect.y = 0;
                friendObject.GuiElement.setPositionAndSize (rect);

                // Every slot resets the step, so the last slot placed decides the step used for
                // scrolling.
                m_scrollStep = m_distanceBetweenObjects + (int)friendObject.GuiElement.rect.width;

                friendsSV.areaWidth += m_scrollStep;

            }
        };

        // This call order fixes the strip order of neighbours, pending requests, then
        // placeholders, and each start index must match it.
        setPositions (m_neighbourObjects, 0);
        setPositions (m_requestedFriendsObjects, m_neighbourObjects.Count);
        setPositions (m_emptyObjects, m_requestedFriendsObjects.Count + m_neighbourObjects.Count);

        // Runs after areaWidth is final so that the scroll view picks up the new content size.
        friendsSV.refreshRect();

        // Counts may have changed, so the button states are recomputed for the current position.
        UpdateScrollButtonsVisibility ();
    }

    #region callbacks

    /// <summary>
    /// Passes a pending request's click from its slot on to this panel's subscribers.
    /// </summary>
    private void OnPendingFriendClicked(string userId) {
        if (PendingFriendClicked != null) {
            PendingFriendClicked(userId);
        }
    }
    
    #endregion

#region public methods
    /// <summary>
    /// Replaces the whole strip: clears the view and all three lists, builds neighbours before
    /// pending requests, and lays everything out once at the end. Placeholders come back through
    /// that layout, since their list is emptied too.
    /// </summary>
    public void SetObjects(FriendDescription[] requestedFriends, FriendDescription[] neighbours) {
        LOG.Debug ("SetObjects: " + (requestedFriends.Length + neighbours.Length));

        friendsSV.removeAll ();
        m_neighbourObjects.Clear();
        m_requestedFriendsObjects.Clear();
        m_emptyObjects.Clear ();

        foreach (FriendDescription friend in neighbours) {
            LOG.Debug ("Setting neighbour: " + friend);
            SmartPrefab<iGUISmartPrefab_FriendObject> obj1 = SmartPrefab<iGUISmartPrefab_FriendObject>.Create (friendsSV);
            m_neighbourObjects.Add(obj1);
            obj1.Script.SetNeighbour(friend.AvatarUrl, friend.ID, friend.Name, friend.Attraction, friend.Level);
        }

        foreach (FriendDescription friend in requestedFriends) {
            LOG.Debug ("Setting requested friend: " + friend);
            SmartPrefab<iGUISmartPrefab_FriendObject> obj = SmartPrefab<iGUISmartPrefab_FriendObject>.Create(friendsSV);
            m_requestedFriendsObjects.Add(obj);
            // Only pending requests are hooked to OnPendingFriendClicked; neighbour slots are not.
            obj.Script.PendingFriendClicked += OnPendingFriendClicked;
            obj.Script.SetRequestedFriend(friend.AvatarUrl, friend.ID);
        }

        UpdateObjectsPositions ();
    }

    /// <summary>
    /// Appends after the existing neighbours. The assertion requires that none of the new IDs
    /// already belongs to a pending request.
    /// </summary>
    public void AddNeighbours(FriendDescription[] neighbours) {
        LOG.Debug ("AddNeighbours: " + neighbours.Length);
        IxleNor.Debug.Assert (!Array.Exists (neighbours, (neighbour) => m_requestedFriendsObjects.Exists (friend => neighbour.ID.Equals (friend.Script.UserID))));

        foreach (FriendDescription friend in neighbours) {
            LOG.Debug ("Adding neighbour: " + friend);
            SmartPrefab<iGUISmartPrefab_FriendObject> obj = SmartPrefab<iGUISmartPrefab_FriendObject>.Create(friendsSV);
            m_neighbourObjects.Add(obj);
            obj.Script.SetNeighbour(friend.AvatarUrl, friend.ID, friend.Name, friend.Attraction, friend.Level);
        }

        UpdateObjectsPositions ();
    }

    public void AddRequestedFriends(FriendDescription[] requestedFriends) {
        LOG.Debug ("AddRequestedFriends: " + requestedFriends.Length);
        // Asserts the reverse of AddNeighbours: no new request may share an ID with an existing
        // neighbour.
        IxleNor.Debug.Assert (!Array.Exists (requestedFriends, (friend) => m_neighbourObjects.Exists (neighbour => neighbour.Script.UserID.Equals(friend.ID))));

        foreach (FriendDescription friend in requestedFriends) {
            LOG.Debug ("Adding requested friend: " + friend);
            SmartPrefab<iGUISmartPrefab_FriendObject> obj = SmartPrefab<iGUISmartPrefab_FriendObject>.Create(friendsSV);
            m_requestedFriendsObjects.Add(obj);
            obj.Script.PendingFriendClicked += OnPendingFriendClicked;
            obj.Script.SetRequestedFriend(friend.AvatarUrl, friend.ID);
        }

        UpdateObjectsPositions ();
    }

    /// <summary>
    /// Finds the request by UserID, removes its element and list entry, lays the strip out again,
    /// then pulls the scroll index back if the strip has become shorter than the current page end.
    /// </summary>
    public void RemoveRequestedFriend(string friendId) {
        LOG.Debug ("RemoveRequestedFriend: " + friendId);
        SmartPrefab<iGUISmartPrefab_FriendObject> obj = m_requestedFriendsObjects.Find((SmartPrefab<iGUISmartPrefab_FriendObject> obj1) => obj1.Script.UserID.Equals(friendId));
        IxleNor.Debug.Assert (obj != null, "Can't remove not existing requested friend");

        friendsSV.removeElement (obj.GuiElement);
        m_requestedFriendsObjects.Remove (obj);

        UpdateObjectsPositions ();

        // Example: 9 friends plus one placeholder make 10 slots; with 4 per page and position 6,
        // the removal leaves 9 slots and the index drops to 5.
        if (m_scrollPosition > GetObjectsCount () - SlotsCount) {
            m_scrollPosition = GetObjectsCount () - SlotsCount;
        }
    }

    /// <summary>
    /// Turns a pending request into a neighbour. If a request has this ID, its slot is moved out of
    /// the request list and updated in place; otherwise a new neighbour slot is created. Either way
    /// the slot is appended after the other neighbours.
    /// </summary>
    public void MakeRequestedFriendAsNeighbour(FriendDescription neighbour){
        LOG.Debug ("MakeRequestedFriendAsNeighbour: " + neighbour);

        SmartPrefab<iGUISmartPrefab_FriendObject> obj = m_requestedFriendsObjects.Find((SmartPrefab<iGUISmartPrefab_FriendObject> obj1) => obj1.Script.UserID.Equals(neighbour.ID));
        if (obj != null) {
            LOG.Debug ("Requested friend is found and will be deleted.");
            m_requestedFriendsObjects.Remove (obj);
            obj.Script.UpdateRequestedFriend2Neighbour (neighbour.Name, neighbour.Attraction, neighbour.Level);
        } else {
            obj = SmartPrefab<iGUISmartPrefab_FriendObject>.Create(friendsSV);
            obj.Script.SetNeighbour(neighbour.AvatarUrl, neighbour.ID, neighbour.Name, neighbour.Attraction, neighbour.Level);
        }
        m_neighbourObjects.Add (obj);

        UpdateObjectsPositions ();
    }

    /// <summary>
    /// Reads friendsSV's current width again and lays the strip out with the new slot count and
    /// gap.
    /// </summary>
    public void ReCalculateSlotsCount(){
        CalculateSlotsCount ();
        UpdateObjectsPositions ();
    }

#endregion

    /// <summary>
    /// Counts placeholders too, so paging treats them as slots.
    /// </summary>
    private int GetObjectsCount () {
        return m_emptyObjects.Count + m_requestedFriendsObjects.Count + m_neighbourObjects.Count;
    }

    #region empty objects methods
    
    /// <summary>
    /// Grows or shrinks the placeholder list to exactly count, creating new slots at the end or
    /// removing them from the front.
    /// </summary>
    private void SetEmptyPanelObjectsCount(int count)
    {
        LOG.Debug (string.Format ("SetEmptyPanelObjectsCount: " + count));
        if(m_emptyObjects.Count < count)
        {
            count -= m_emptyObjects.Count;
            
            for(int i = 0; i < count;i++)
            {               
                var obj = SmartPrefab<iGUISmartPrefab_FriendObject>.Create(friendsSV);
                m_emptyObjects.Add(obj);
                // Passes the handlers subscribed to AddFriendClicked at this moment; handlers
                // added later reach only placeholders created after that.
                obj.Script.SetEmpty(AddFriendClicked);
            }
        }
        else if(m_emptyObjects.Count > count)
        {
            count = m_emptyObjects.Count - count;
            for(int i = 0; i < count;i++)
            {
                // Taking index 0 on each pass removes the oldest placeholders first.
                var obj = m_emptyObjects[0];
                friendsSV.removeElement(obj.GuiElement);
                m_emptyObjects.Remove(obj);
            }
        }
    }

#endregion
}
