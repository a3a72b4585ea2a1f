// Stand-in for Valve.VR.SteamVR_Action: the base of the input actions, with their name.
namespace Valve.VR
{
    public class SteamVR_Action
    {
        public string name;
    }
}
