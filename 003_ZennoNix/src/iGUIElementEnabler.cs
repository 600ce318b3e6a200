/*
 * Caches its iGUIElement on Start; SetPassive stores the requested flag and applies it after the
 * given delay in seconds, so the last flag set before the Invoke fires wins.
 */
using UnityEngine;
using iGUI;

[RequireComponent(typeof(iGUIElement))]
public class iGUIElementEnabler : MonoBehaviour {

    private iGUIElement m_element;

    private bool m_passive;

    private void Start()
    {
        m_element = GetComponent<iGUIElement>();
        m_passive = m_element.passive;
    }

    public void SetPassive(bool passive, float delay)
    {
        m_passive = passive;
        Invoke("UpdatePassiveState", delay);
    }

    private void UpdatePassiveState()
    {
        m_element.passive = m_passive;
    }
}
