using UnityEngine;

namespace IxleNor.ContentManager
{
  /// <summary>
  /// The pose of the fishing rod, set by the minigame each frame. Nothing is drawn here, so it
  /// holds the two values the pose is made of.
  /// </summary>
  public class RodAnimation : MonoBehaviour
  {
    // 1 with the rod held up and not cast, 0 once the cast is complete.
    public float castState = 1.0f;

    // How far the rod bends: line tension as a share of the safe maximum, 0 to 1.
    public float tention;
  }
}
