/*
 * Replays the attached particle system each time the object is enabled.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class ParticleSystemPlayer : MonoBehaviour {

  private void OnEnable() {
    GetComponent<ParticleSystem>().Play();
  }

}
