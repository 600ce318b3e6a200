using UnityEngine;

/// <summary>
/// Sits in a building model and names its four variants, one per slot orientation. MOBuilding shows
/// the variant that matches its slot and hides the other three.
/// </summary>
public class BuildingOrientation : MonoBehaviour
{
    public Transform topLeft;
    public Transform topRight;
    public Transform BottomLeft;
    public Transform BottomRight;
}
