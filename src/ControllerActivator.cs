using System.Collections.Generic;
using UnityEngine;
using Valve.VR;
using UnityEngine.Events;

/// <summary>
/// Shows the listed objects only while this pose's controller is connected.
/// </summary>
[RequireComponent(typeof(SteamVR_Behaviour_Pose))]
public class ControllerActivator : MonoBehaviour
{
    public UnityEvent OnControllerConnected;

    /// <summary>
    /// The game objects associated to this controller to 
    /// enable/disable when the controller is connected/disabled.
    /// </summary>
    [SerializeField]
    [Tooltip("The game objects associated to this controller to enable/disable when the controller is connected/disabled.")]
    private List<GameObject> _gameObjects = new List<GameObject>();

    private void Awake()
    {
        // A device index of -1 counts as not connected, so the objects start hidden.
        int deviceIndex = GetComponent<SteamVR_Behaviour_Pose>().GetDeviceIndex();
        ActivateMallet(deviceIndex != -1);
    }

    /// <summary>
    /// Call this method when the controller connection state has changed
    /// </summary>
    public void OnConnectedChanged(SteamVR_Behaviour_Pose pose, SteamVR_Input_Sources sources, bool active)
    {
        // Only the active flag is used; the pose and sources are ignored.
        ActivateMallet(active);
    }

    /// <summary>
    /// Activate/deactivate the gameobjects to manage
    /// </summary>
    /// <param name="active"></param>
    public void ActivateMallet(bool active)
    {
        foreach (GameObject go in _gameObjects)
        {
            // Every entry must be non-null.
            go.SetActive(active);
        }

        // Fires on each connection, including from Awake when already connected, and never on
        // disconnect.
        if (active)
        {
            OnControllerConnected.Invoke();
        }
    }
}
