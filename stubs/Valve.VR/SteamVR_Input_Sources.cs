// Stand-in for Valve.VR.SteamVR_Input_Sources: the input sources the scripts name.
namespace Valve.VR
{
    public enum SteamVR_Input_Sources
    {
        Any,
        LeftHand,
        RightHand
    }
}
