/*
 * Holds an inspector-assigned array of iGUI elements for other code to reach.
 */
using UnityEngine;
using iGUI;

public class iGUIElementHolder : MonoBehaviour
{

    public iGUIElement[] elements;
}
