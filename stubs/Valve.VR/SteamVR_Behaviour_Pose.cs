// Stand-in for Valve.VR.SteamVR_Behaviour_Pose: a tracked device; hooks Connect and Disconnect.
using UnityEngine;

namespace Valve.VR
{
    public class SteamVR_Behaviour_Pose : MonoBehaviour
    {
        public SteamVR_Input_Sources inputSource;
        public SteamVR_Behaviour_PoseEvent onConnectedChanged = new SteamVR_Behaviour_PoseEvent();
        private int _deviceIndex = -1;

        public int GetDeviceIndex()
        {
            return _deviceIndex;
        }

        /// <summary>Hook: the device connects with this index; raises onConnectedChanged if it was off.</summary>
        public void Connect(int deviceIndex)
        {
            bool was = _deviceIndex != -1;
            _deviceIndex = deviceIndex;
            if (!was) onConnectedChanged.Invoke(this, inputSource, true);
        }

        /// <summary>Hook: the device disconnects; raises onConnectedChanged if it was on.</summary>
        public void Disconnect()
        {
            if (_deviceIndex == -1) return;
            _deviceIndex = -1;
            onConnectedChanged.Invoke(this, inputSource, false);
        }
    }
}
