// Stand-in for Valve.VR.SteamVR_Behaviour_PoseEvent: the pose's connected-changed event.
using UnityEngine.Events;

namespace Valve.VR
{
    public class SteamVR_Behaviour_PoseEvent : UnityEvent<SteamVR_Behaviour_Pose, SteamVR_Input_Sources, bool>
    {
    }
}
