using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using Valve.VR;

namespace SolviraDevelopment.TrackerManager
{
    /// <summary>
    /// Watches the tracker poses and raises newTrackerWasDetected once for each one that connects
    /// for the first time.
    /// </summary>
    public class TrackersManager : MonoBehaviour
    {
        [SerializeField]
        [Tooltip("The tracker poses to watch.")]
        private List<SteamVR_Behaviour_Pose> _trackers = new List<SteamVR_Behaviour_Pose>();

        public UnityEvent newTrackerWasDetected = new UnityEvent();

        private readonly HashSet<SteamVR_Behaviour_Pose> _detected = new HashSet<SteamVR_Behaviour_Pose>();

        private void Update()
        {
            foreach (SteamVR_Behaviour_Pose tracker in _trackers)
            {
                // A pose's device index stays -1 until its device connects.
                if (tracker != null && tracker.GetDeviceIndex() != -1 && _detected.Add(tracker))
                {
                    newTrackerWasDetected.Invoke();
                }
            }
        }
    }
}
