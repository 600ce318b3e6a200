using System;
using UnityEngine;

/// <summary>
/// Base of the camera controllers: each reports through Active whether it moved the camera in
/// the last frame, and ActiveChanged when that changes.
/// </summary>
public abstract class BaseController : MonoBehaviour
{
    private bool m_active;

    public event Action<BaseController> ActiveChanged;

    public bool Active
    {
        get { return m_active; }
        protected set
        {
            if (m_active == value)
                return;
            m_active = value;
            if (ActiveChanged != null)
                ActiveChanged(this);
        }
    }

    protected virtual void Start()
    {
    }

    protected virtual void Update()
    {
    }

    /// <summary>
    /// Called when the component is enabled or disabled; a disabled controller is not active.
    /// </summary>
    protected virtual void OnEnabledChanged()
    {
        if (!enabled)
            Active = false;
    }

    private void OnEnable()
    {
        OnEnabledChanged();
    }

    private void OnDisable()
    {
        OnEnabledChanged();
    }
}
