/*
 * Shows a list of models through a fixed set of view slots, paging through the list by whole
 * pages. The list's index of the first visible model is kept in m_scrollPosition. Every change
 * goes through SetScrollPositionAndUpdateViews, which asserts that position is valid, fills the
 * slots, hides empty ones and updates the scroll buttons. A valid position is 0 when all models
 * fit, otherwise from 0 to Count − slots. Caller-supplied delegates do all the view work, so the
 * helper never touches GUI types directly.
 */
using System;
using System.Collections.Generic;
using IxleNor;

/**
 * Helps to use send data and commands to several iGUI elements
 */
public class iGUIScrollContainerHelper<TObjectModel, TObjectGuiView> {

    private TObjectGuiView[] m_objectViews;

    private List<TObjectModel> m_objects;

    private Action<TObjectModel, TObjectGuiView> m_setViewDataFunc;
    private Action<TObjectGuiView> m_hideViewDataFunc;

    private Action<bool> m_changeScrollUpButtonVisibilityFunc;
    private Action<bool> m_changeScrollDownButtonVisibilityFunc;

    private Action<bool> m_changeScrollUpButtonPassiveFunc;
    private Action<bool> m_changeScrollDownButtonPassiveFunc;

    private int m_scrollPosition = 0;

    public iGUIScrollContainerHelper(TObjectGuiView[] objectViews, List<TObjectModel> objects, 
        Action<TObjectModel,TObjectGuiView> setViewDataFunc, Action<TObjectGuiView> hideViewDataFunc,
        Action<bool> changeScrollUpButtonVisibilityFunc, Action<bool> changeScrollDownButtonVisibilityFunc,
        Action<bool> changeScrollUpButtonPassiveFunc, Action<bool> changeScrollDownButtonPassiveFunc)
    {
        this.m_objectViews = objectViews;
        // The caller's list is kept by reference, so adding and removing elements here also
        // changes that list.
        this.m_objects = objects;
        this.m_setViewDataFunc = setViewDataFunc;
        this.m_hideViewDataFunc = hideViewDataFunc;
        this.m_changeScrollUpButtonVisibilityFunc = changeScrollUpButtonVisibilityFunc;
        this.m_changeScrollDownButtonVisibilityFunc = changeScrollDownButtonVisibilityFunc;
        this.m_changeScrollUpButtonPassiveFunc = changeScrollUpButtonPassiveFunc;
        this.m_changeScrollDownButtonPassiveFunc = changeScrollDownButtonPassiveFunc;

        SetScrollPositionAndUpdateViews(m_scrollPosition);
    }

    public iGUIScrollContainerHelper(TObjectGuiView[] objectViews,
        Action<TObjectModel, TObjectGuiView> setViewDataFunc, Action<TObjectGuiView> hideViewDataFunc,
        Action<bool> changeScrollUpButtonVisibilityFunc, Action<bool> changeScrollDownButtonVisibilityFunc,
        Action<bool> changeScrollUpButtonPassiveFunc, Action<bool> changeScrollDownButtonPassiveFunc)
    {
        this.m_objectViews = objectViews;
        this.m_objects = new List<TObjectModel>();
        this.m_setViewDataFunc = setViewDataFunc;
        this.m_hideViewDataFunc = hideViewDataFunc;
        this.m_changeScrollUpButtonVisibilityFunc = changeScrollUpButtonVisibilityFunc;
        this.m_changeScrollDownButtonVisibilityFunc = changeScrollDownButtonVisibilityFunc;
        this.m_changeScrollUpButtonPassiveFunc = changeScrollUpButtonPassiveFunc;
        this.m_changeScrollDownButtonPassiveFunc = changeScrollDownButtonPassiveFunc;
        SetScrollPositionAndUpdateViews(m_scrollPosition);
    }

    public void ScrollUp()
    {
        // Moves up one page, clamped at 0; e.g. with 4 slots, position 6 goes to 2 and then to 0.
        if (m_scrollPosition < m_objectViews.Length)
        {
            SetScrollPositionAndUpdateViews(0);
        }
        else
        {
            SetScrollPositionAndUpdateViews(m_scrollPosition - m_objectViews.Length);
        }
    }

    public void ScrollDown()
    {
        // Moves down one page, clamped so the last page stays full; e.g. 10 models and 4 slots:
        // position 4 goes to 6, showing models 6 to 9.
        if (m_scrollPosition + m_objectViews.Length > m_objects.Count - m_objectViews.Length)
        {
            SetScrollPositionAndUpdateViews(m_objects.Count - m_objectViews.Length);
        }
        else
        {
            SetScrollPositionAndUpdateViews(m_scrollPosition + m_objectViews.Length);
        }
    }

    public void ScrollTo(TObjectModel model)
    {
        int index = m_objects.IndexOf(model);
        Debug.Assert(index != -1, "object is not found to scroll");
        // A model near the end puts the last full page in view instead; e.g. 10 models, 4 slots,
        // index 8 gives position 6.
        if (index > m_objects.Count - m_objectViews.Length)
        {
            SetScrollPositionAndUpdateViews(Math.Max(0, m_objects.Count - m_objectViews.Length));
        }
        else
        {
            SetScrollPositionAndUpdateViews(index);
        }
    }

    public void RemoveElement(TObjectModel model)
    {
        int index = m_objects.IndexOf(model);
        Debug.Assert(index != -1, "object is not found to remove");
        RemoveElement(index);
    }

    public void UpdateView(TObjectModel model)
    {
        int index = m_objects.IndexOf(model);
        Debug.Assert(index != -1, "object is not found to update");
        UpdateView(index);
    }

    public void AddElement(TObjectModel newElement)
    {
        m_objects.Add(newElement);
        SetScrollPositionAndUpdateViews(m_scrollPosition);
    }

    private void RemoveElement(int index)
    {
        m_objects.RemoveAt(index);

        // If models still overflow and the position is now past the new last page, it steps back
        // one; e.g. 10 models at position 6, after a removal 9 remain, the last valid position is
        // 5, so it becomes 5.
        if (m_objects.Count > m_objectViews.Length
            && m_scrollPosition > m_objects.Count - m_objectViews.Length)
        {
            SetScrollPositionAndUpdateViews(m_scrollPosition - 1);
        }
        else if (m_objects.Count <= m_objectViews.Length
            && m_scrollPosition != 0)
        {
            SetScrollPositionAndUpdateViews(0);
        }
        SetScrollPositionAndUpdateViews(m_scrollPosition);
    }

    private void UpdateView(int index)
    {
        // Only a model currently on screen is redrawn, into slot index − position.
        if (index >= m_scrollPosition && index < m_scrollPosition + m_objectViews.Length)
        {
            m_setViewDataFunc(m_objects[index], m_objectViews[index - m_scrollPosition]);
        }
    }

    private void ScrollTo(int scrollPosition)
    {
        SetScrollPositionAndUpdateViews(scrollPosition);
    }

    private void SetScrollPositionAndUpdateViews(int scrollPosition)
    {
        Debug.Assert(scrollPosition >= 0
            && (m_objects.Count <= m_objectViews.Length && scrollPosition == 0
                || m_objects.Count > m_objectViews.Length && !(scrollPosition > m_objects.Count - m_objectViews.Length)), 
            "Invalid new scroll position: " + scrollPosition 
                + "/views: " + m_objectViews.Length
                + "/objects: " + m_objects.Count);

        m_scrollPosition = scrollPosition;
        // The loop stops at whichever ends first, the slots or the models.
        for (int i = 0; i < m_objectViews.Length && i + m_scrollPosition < m_objects.Count; i++)
        {
            m_setViewDataFunc(m_objects[i + m_scrollPosition], m_objectViews[i]);
        }
        // Slots from the model count onward are hidden, which covers the empty slots when there
        // are fewer models than slots.
        for (int i = m_objects.Count; i < m_objectViews.Length; i++)
        {
            m_hideViewDataFunc(m_objectViews[i]);
        }

        UpdateScrollButtonsVisibility();
    }

    private void UpdateScrollButtonsVisibility()
    {
        // Both buttons are hidden when every model fits in the slots.
        if (m_objects.Count <= m_objectViews.Length)
        {
            m_changeScrollUpButtonVisibilityFunc(false);
            m_changeScrollDownButtonVisibilityFunc(false);
            return;
        }

        m_changeScrollUpButtonVisibilityFunc(true);
        m_changeScrollDownButtonVisibilityFunc(true);
        // Up is passive at the top and down is passive on the last page; between them both are
        // active.
        if (m_scrollPosition == 0)
        {
            m_changeScrollUpButtonPassiveFunc(true);
            m_changeScrollDownButtonPassiveFunc(false);
        }
        else if (m_scrollPosition >= m_objects.Count - m_objectViews.Length)
        {
            m_changeScrollUpButtonPassiveFunc(false);
            m_changeScrollDownButtonPassiveFunc(true);
        }
        else
        {
            m_changeScrollUpButtonPassiveFunc(false);
            m_changeScrollDownButtonPassiveFunc(false);
        }
    }
}
