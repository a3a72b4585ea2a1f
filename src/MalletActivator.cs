/*
 * Shows either the joined mallets or the separated ones, depending on Variables.SeparatedHands.
 * The choice is re-evaluated on Start, whenever a new tracker is detected and whenever a
 * controller connects.
 */
using UnityEngine;
using System.Collections.Generic;
using SolviraDevelopment.TrackerManager;

public class MalletActivator : MonoBehaviour {
  [SerializeField]
  List<ControllerActivator> _controllerActivators = new List<ControllerActivator>();
  [SerializeField]
  TrackersManager _trackersManager;

  /// <summary>
  /// Cache keyed by instance ID. FindGameObjectsWithTag returns only active objects, so mallets
  /// hidden by an earlier toggle can be shown again only through this cache.
  /// </summary>
  Dictionary<int, GameObject> _mallets = new Dictionary<int, GameObject>();

  // Use this for initialization
  void Awake() {
    _trackersManager.newTrackerWasDetected.AddListener(DoToggle);
    foreach (var c in _controllerActivators) {
      c.OnControllerConnected.AddListener(DoToggle);
    }
  }

  void Start() {
    DoToggle();
  }

  // Toggle mallets visibility
  public void DoToggle() {

    GameObject[] joinedMallets = GameObject.FindGameObjectsWithTag("Mallet");
    GameObject[] separatedMallets = GameObject.FindGameObjectsWithTag("SeparatedMallet");

    foreach (GameObject m in joinedMallets) {
      try {
        // Add throws on a key that is already cached; the exception is caught so repeat scans skip
        // mallets already known.
        _mallets.Add(m.GetInstanceID(), m);
      } catch (System.ArgumentException) {
        // Already contains the key
      }
    }

    foreach (GameObject m in separatedMallets) {
      try {
        _mallets.Add(m.GetInstanceID(), m);
      } catch (System.ArgumentException) {
        // Already contains the key

      }
    }

    foreach (GameObject m in _mallets.Values) {
      if (m.CompareTag("SeparatedMallet")) {
        m.SetActive(Variables.SeparatedHands);
      } else {
        m.SetActive(!Variables.SeparatedHands);
      }
    }
  }
}
