using System.Collections;
using UnityEngine;

namespace IxleNor.ContentManager
{
  /// <summary>
  /// The fishing line from the rod to the water: its length and tension as the minigame sets them
  /// each frame, and the splashes it makes. Nothing is drawn here, so a splash is an empty object
  /// named after its kind that removes itself after a second.
  /// </summary>
  public class RodLineRenderer : MonoBehaviour
  {
    private const float SplashLifetime = 1.0f;

    // Line let out, as the minigame's line length.
    public float distance;

    // Line tension as a share of the safe maximum, 0 (slack) to 1.
    public float tention;

    public void MakeSplashForAggressive()
    {
      MakeSplash("SplashForAggressive");
    }

    public void MakeSplashForLanding()
    {
      MakeSplash("SplashForLanding");
    }

    public void MakeSplashForBite()
    {
      MakeSplash("SplashForBite");
    }

    private void MakeSplash(string name)
    {
      StartCoroutine(RemoveAfterLifetime(new GameObject(name)));
    }

    private IEnumerator RemoveAfterLifetime(GameObject splash)
    {
      yield return new WaitForSeconds(SplashLifetime);
      Destroy(splash);
    }
  }
}
