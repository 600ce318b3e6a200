/*
 * Keeps this component's GameObject alive across scene loads, starting from Start.
 */
using UnityEngine;

public class DontDestroyOnLoadObject : MonoBehaviour {
  private void Start()
  {
    DontDestroyOnLoad(gameObject);
  }
}
