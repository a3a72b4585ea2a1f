/*
 * Detects mallet hits by sweeping a sphere each frame along the path the mesh center moved. Every
 * Mushroom- or Flower-tagged collider the sweep touches is handed to MushroomBehaviour.Hit along
 * with this object's MeshCollider. Rumble spaces out haptic pulses on the hand picked by the
 * left-hand flag, and does nothing while vibrations are off.
 */
using Valve.VR;
using UnityEngine;
using System.Collections;
using System.Linq;

[RequireComponent(typeof(MeshRenderer))]
public class Mallet : MonoBehaviour {
  [SerializeField]
  [Tooltip("Is it the left hand tool?")]
  bool _isLeftHand = true;
  /// <summary>Whether or not the tool is used by the left hand.</summary>
  public bool IsLeft => _isLeftHand;

  [SerializeField]
  [Tooltip("Rumble duration in microseconds.")]
  public ushort _rumbleDuration = 2000;
  SteamVR_Action_Vibration hapticAction = SteamVR_Input.GetAction<SteamVR_Action_Vibration>("Haptic");

  Vector3 _lastCenterPos = new Vector3(0, 0, 0);
  float _radius;
  SteamVR_Input_Sources _handType;
  MeshRenderer _meshRenderer;

  void Update() {
    Vector3 currentCenterPos = _meshRenderer.bounds.center;
    Vector3 direction = currentCenterPos - _lastCenterPos;

    // Sweeping from the previous center over the frame's displacement also covers targets passed
    // between two frames.
    RaycastHit[] results = Physics.SphereCastAll(_lastCenterPos, _radius, direction, direction.magnitude);
    foreach(RaycastHit hit in results) {
      if (hit.collider.CompareTag("Mushroom") || hit.collider.CompareTag("Flower")) {
        // MushroomBehaviour.Hit looks up a Mallet on the collider it receives, so this
        // MeshCollider must sit on this same object.
        hit.collider.GetComponent<MushroomBehaviour>().Hit(GetComponent<MeshCollider>());
      }
    }

    _lastCenterPos = currentCenterPos;
  }

  public void Awake() {
    _meshRenderer = GetComponent<MeshRenderer>();
    if (_isLeftHand){
        _handType = SteamVR_Input_Sources.LeftHand;
    }
    else 
    {
        _handType = SteamVR_Input_Sources.RightHand;
    }
    Vector3 extents = GetComponent<MeshRenderer>().bounds.extents;
    // The sphere radius is the smallest half-size of the bounds: extents (0.05, 0.2, 0.05) give
    // 0.05.
    _radius = Mathf.Min(new float[] { extents.x, extents.y, extents.z });
  }

  // A mallet shown again, or for the first time, sweeps from where it shows up, not from where it was.
  void OnEnable() {
    _lastCenterPos = _meshRenderer.bounds.center;
  }

  public void Rumble(int times = 1, float delay = 0.1f) {
    if (!Variables.Vibrations) {
      return;
    }

    // Pulses start at 0, delay, 2·delay and so on, so Rumble(3) with the default delay fires at 0,
    // 0.1 and 0.2 seconds.
    float accumulatedDelay = 0;
    for (int i = 0; i < times; ++i) {
      StartCoroutine(RumbleCoroutine(accumulatedDelay));
      accumulatedDelay += delay;
    }
  }

  private IEnumerator RumbleCoroutine(float delay) {
    yield return new WaitForSeconds(delay);
    Utilities.TriggerHapticPulse(hapticAction, _handType, _rumbleDuration);
  }
}
