/*
 * Shows a queue of client slots on a scrolling panel that reuses two client views. m_clientObjects
 * holds the slots in order, and m_currentWaitingClientIndex marks the first waiting placeholder.
 * Slots before that index hold ready clients. Callers size the queue with SetClientsCount, fill
 * the waiting slot with SetNewClient, update its progress with SetClientProgress, and remove a
 * ready client with ServeClient, which appends a fresh placeholder. Adding or removing slots
 * refreshes the show/hide arrows and the hit area, and the Visibility property slides the panel
 * sideways.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using iGUI;
using ZennoNix.Catalog;
using IxleNor;
using Debug = IxleNor.Debug;

[iGUIRegisterPrefab("Prefabs/iGUI/iGUIPrefab_ClientsPanel", instanceLimit = 1)]
public class iGUISmartPrefab_ClientsPanel : SmartObjectBase {
    private static log4net.ILog LOG = log4net.LogManager.GetLogger(typeof(iGUISmartPrefab_ClientsPanel));


    [HideInInspector]
    public iGUI.iGUIContainer clientsContainer;
    [HideInInspector]
    public iGUI.iGUIContainer questDownButtonContainer;
    [HideInInspector]
    public iGUI.iGUIContainer questUpButtonContainer;
    [HideInInspector]
    public iGUI.iGUIButton questDownButton;
    [HideInInspector]
    public iGUI.iGUIButton questUpButton;
    [HideInInspector]
    public iGUI.iGUIButton questLeftButton;
    [HideInInspector]
    public iGUI.iGUIButton questRightButton;
    [HideInInspector]
    public iGUI.iGUIContainer questsSW;
    [HideInInspector]
    public iGUI.iGUIContainer hitAreaContainer;

    /// <summary>
    /// Gap passed to GUIHelper.GetPositionFromGizmo when laying out the two client views inside
    /// questsSW.
    /// </summary>
    private const int _distanceBetweenQuests = 10;

    /// <summary>
    /// One queue slot. While isWaiting is true it is a placeholder drawn with progress; otherwise
    /// it shows clientType's image and reacts to clicks through clientSelected.
    /// </summary>
    private class ClientModel {
        public bool	isWaiting {
            get;
            set;
        }
        public ClientType	clientType {
            get;
            set;
        }
        public iGUISmartPrefab_ClientObject.ClientProgressValues	progress {
            get;
            set;
        }
        public Action<ClientType, object> clientSelected {
            get;
            set;
        }
        /// <summary>
        /// Passes itself as the object argument so the receiver can hand it back to ServeClient,
        /// which casts it to ClientModel. The view wires this call only for ready slots, because
        /// waiting slots have a null clientSelected.
        /// </summary>
        public void OnClientSelected() {
            GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.ButtonClick);
            clientSelected(clientType, this);
        }
    }

    List<ClientModel>	m_clientObjects;
    /// <summary>
    /// Position in m_clientObjects of the slot that SetNewClient fills next and SetClientProgress
    /// updates. It is kept between 0 and the list count.
    /// </summary>
    int					m_currentWaitingClientIndex;
    /// <summary>
    /// Current slide state used by the Visibility property and by the arrow logic. It starts true.
    /// </summary>
    bool				m_visibility;
    iGUIScrollContainerHelper<ClientModel, iGUI.SmartPrefab<iGUISmartPrefab_ClientObject>> m_scrollContainerHelper;
    public event System.Action VisibilityButtonClicked;

    public iGUIElement GetRootElement() {
        return clientsContainer;
    }

    protected override void Init() {
        // The arguments are the two views, then a callback that fills a view from a model, one
        // that clears a view, two that show or hide the up and down arrows, and two that set their
        // passive state. The helper must exist before SetClientsCount runs below, because
        // AddWaitingClient calls into it.
        m_scrollContainerHelper = new iGUIScrollContainerHelper<ClientModel, iGUI.SmartPrefab<iGUISmartPrefab_ClientObject>>(
            CreateClientViews(),
            (model, view) => {
	            LOG.Debug("setViewDataFunc: " + model.isWaiting);
                view.GuiElement.enabled = true;
                if (model.isWaiting) {
                    view.Script.SetWaitingClient(model.progress);
                } else {
                    view.Script.SetReadyClient(model.clientType.XmlModel.Image, () => {
                        model.OnClientSelected();
                    });
                }
            },
            view => {
	            LOG.Debug("hideViewDataFunc");
                // Drops the click callback set for a ready client before the view is disabled.
                view.Script.ReleaseButtonClickCallback();
                view.GuiElement.enabled = false;
            },
            visible => {
                questUpButton.enabled = visible;
            },
            visible => {
                questDownButton.enabled = visible;
            },
            passive => {
                questUpButton.passive = passive;
            },
            passive => {
                questDownButton.passive = passive;
            }
        );
        m_clientObjects = new List<ClientModel>();
        
        m_currentWaitingClientIndex = 0;
        // On the freshly created empty list this adds nothing, so the panel starts with no slots
        // and no arrows.
        SetClientsCount(0);
        m_visibility = true;

        questUpButton.clickCallback 	+= (caller) => {
            m_scrollContainerHelper.ScrollUp();
        };
        questDownButton.clickCallback += (caller) => {
            m_scrollContainerHelper.ScrollDown();
        };

        // Both arrows only raise VisibilityButtonClicked. The panel never changes Visibility
        // itself, so a listener has to set it.
        questLeftButton.clickCallback += OnVisibilityButtonClick;
        questRightButton.clickCallback += OnVisibilityButtonClick;
    }

    void OnVisibilityButtonClick(iGUIElement caller) {
        if (VisibilityButtonClicked != null) {
            VisibilityButtonClicked();
        }
    }

    /// <summary>
    /// With clients present, only the arrow for the opposite state shows: the right arrow while
    /// visible, the left arrow while hidden. With no clients, both are hidden.
    /// </summary>
    void UpdateShowHideButtonsVisibility() {
        if (m_clientObjects.Count > 0) {
            if (m_visibility) {
                questLeftButton.enabled = false;
                questRightButton.enabled = true;
            } else {
                questLeftButton.enabled = true;
                questRightButton.enabled = false;
            }
        } else {
            questLeftButton.enabled = false;
            questRightButton.enabled = false;
        }
    }

    /// <summary>
    /// Builds exactly two views, and the scroll helper moves models through them.
    /// GetPositionFromGizmo splits questsSW into viewCount rects spaced by _distanceBetweenQuests,
    /// and x is forced to 0 so every view sits at the left edge.
    /// </summary>
    SmartPrefab<iGUISmartPrefab_ClientObject>[] CreateClientViews() {
        List<SmartPrefab<iGUISmartPrefab_ClientObject>> ret = new List<SmartPrefab<iGUISmartPrefab_ClientObject>>();
        int viewCount = 2;
        for (int i = 0; i < viewCount; i++) {
            var view = SmartPrefab<iGUISmartPrefab_ClientObject>.Create(questsSW);
            ret.Add(view);
            var rect = GUIHelper.GetPositionFromGizmo(this.questsSW, view.GuiElement, viewCount, _distanceBetweenQuests)[i];
            rect.x = 0;
            view.GuiElement.setPositionAndSize(rect);
        }
        return ret.ToArray();
    }

    /// <summary>
    /// Sizes the hit area to match the two-view layout: full height for two or more clients, the
    /// top half for one, and zero size for none.
    /// </summary>
    void UpdateHitArea() {
        if (m_clientObjects.Count > 1) {
            hitAreaContainer.setPositionAndSize(new Rect(0.0f, 0.0f, 1.0f, 1.0f));
        } else if (m_clientObjects.Count > 0) {
            hitAreaContainer.setPositionAndSize(new Rect(0.0f, 0.0f, 1.0f, 0.5f));
        } else {
            hitAreaContainer.setPositionAndSize(new Rect(0.0f, 0.0f, 0.0f, 0.0f));
        }
    }

    /// <summary>
    /// Grows the list by appending waiting slots, or shrinks it from the end. For example, with 3
    /// slots and count 1 it calls RemoveClients(2); an equal count does nothing.
    /// </summary>
    public void SetClientsCount(int count) {
        LOG.Debug("ClientsPanel:SetClientsCount: " + count);
        if (count < m_clientObjects.Count) {
            RemoveClients(m_clientObjects.Count - count);
        } else if (count > m_clientObjects.Count) {
            while (count > m_clientObjects.Count) {
                AddWaitingClient();
            }
        }
    }

    /// <summary>
    /// Requires a waiting slot at the current index. The slot comes from AddWaitingClient with a
    /// null handler, so after += it holds only clickCallback. The index then moves to the next
    /// waiting slot.
    /// </summary>
    public void SetNewClient(ClientType clientType, Action<ClientType, object> clickCallback) {
        LOG.Debug("ClientsPanel:SetNewClient: " + clientType.XmlModel.id);
        Debug.Assert(m_currentWaitingClientIndex < m_clientObjects.Count, m_currentWaitingClientIndex + "/" + m_clientObjects.Count);
        var client = m_clientObjects[m_currentWaitingClientIndex];
        client.isWaiting = false;
        client.clientType = clientType;
        client.clientSelected += clickCallback;
        m_scrollContainerHelper.UpdateView(m_clientObjects[m_currentWaitingClientIndex]);
        ++m_currentWaitingClientIndex;
    }

    /// <summary>
    /// clientModel must be the object that OnClientSelected passed, and it must not be the waiting
    /// slot. Trace: [A, B, W] with index 2; serving A gives [B, W], then [B, W, W2], and the index
    /// drops to 1, still pointing at W.
    /// </summary>
    public void ServeClient(object clientModel) {
        int index = m_clientObjects.IndexOf((ClientModel)clientModel);
        Debug.Assert(index != -1 && m_currentWaitingClientIndex != index, m_currentWaitingClientIndex + "/" + index);
        LOG.Debug("ClientsPanel:ServeClient: " + index);
        m_scrollContainerHelper.RemoveElement((ClientModel)clientModel);
        m_clientObjects.Remove((ClientModel)clientModel);
        AddWaitingClient();
        if (m_currentWaitingClientIndex > index) {
            --m_currentWaitingClientIndex;
        }
    }

    /// <summary>
    /// Writes the progress onto the current waiting slot and redraws only that slot. The asserts
    /// require a non-empty list and a slot that is still waiting at the index.
    /// </summary>
    public void SetClientProgress(iGUISmartPrefab_ClientObject.ClientProgressValues progress) {
        LOG.Debug("ClientsPanel:SetClientProgress: " + progress);
        Debug.Assert(m_clientObjects.Count > 0, m_clientObjects.Count.ToString());
        Debug.Assert(m_currentWaitingClientIndex < m_clientObjects.Count, m_currentWaitingClientIndex + "/" + m_clientObjects.Count);
        Debug.Assert(m_clientObjects[m_currentWaitingClientIndex].isWaiting, m_currentWaitingClientIndex + "/" + m_clientObjects.Count);
        ClientModel client = m_clientObjects[m_currentWaitingClientIndex];
        client.progress = progress;
        m_scrollContainerHelper.UpdateView(client);
    }

    public bool IsEmpty {
        get {
            return m_clientObjects.Count == 0;
        }
    }

    public bool Visibility {
        get {
            return m_visibility;
        }
        set {
            LOG.Debug("ChangeVisibility, from " + m_visibility + " to " + value);
            // A request with no change, or one made while the list is empty, is ignored, so an
            // empty panel keeps its previous state.
            if(m_visibility == value || m_clientObjects.Count == 0)
                return;
            m_visibility = value;
            Rect newRect = clientsContainer.rect;
            // y is always reset to 0.5. When hidden, x becomes the container's own width, sliding
            // it sideways by its full width, and questsSW is disabled.
            newRect.y = 0.5f;
            if (m_visibility) {
                newRect.x = 0.0f;
                questsSW.enabled = true;
                // Same arrow rule as UpdateShowHideButtonsVisibility, applied directly because the
                // list is known to be non-empty here.
                questLeftButton.enabled = false;
                questRightButton.enabled = true;
            } else {
                newRect.x = clientsContainer.rect.width;
                this.questsSW.enabled = false;
                questLeftButton.enabled = true;
                questRightButton.enabled = false;
            }

            clientsContainer.moveTo(newRect, 0.0f);
        }
    }

    /// <summary>
    /// New slots are placeholders at PR_0 with no type and no handler. They are appended at the
    /// end, so they always sit at or after m_currentWaitingClientIndex.
    /// </summary>
    private void AddWaitingClient() {
        LOG.Debug("ClientsPanel:AddWaitingClient");
        ClientModel obj = new ClientModel {
            isWaiting = true,
            progress = iGUISmartPrefab_ClientObject.ClientProgressValues.PR_0,
            clientSelected = null,
            clientType = null
        };
        m_clientObjects.Add(obj);
        m_scrollContainerHelper.AddElement(obj);
        UpdateShowHideButtonsVisibility();
        UpdateHitArea();
    }

    /// <summary>
    /// Pops slots from the end, then clamps the index to the new count. Example: 4 slots with index
    /// 3, removing 2 leaves 2 slots with index 2, and SetNewClient would then assert until a slot
    /// is added.
    /// </summary>
    private void RemoveClients(int count) {
        LOG.Debug("ClientsPanel:RemoveClients: " + count + "/" + m_clientObjects.Count);
        Debug.Assert(count <= m_clientObjects.Count);
        for (int i = 0; i < count; ++i) {
            ClientModel obj = m_clientObjects[m_clientObjects.Count - 1];
            m_scrollContainerHelper.RemoveElement(obj);
            m_clientObjects.RemoveAt(m_clientObjects.Count - 1);
        }
        if (m_currentWaitingClientIndex > m_clientObjects.Count) {
            m_currentWaitingClientIndex = m_clientObjects.Count;
        }
        UpdateShowHideButtonsVisibility();
        UpdateHitArea();
    }

}
