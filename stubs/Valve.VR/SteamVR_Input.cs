// Stand-in for Valve.VR.SteamVR_Input: hands out one action per name.
using System.Collections.Generic;

namespace Valve.VR
{
    public static class SteamVR_Input
    {
        private static readonly Dictionary<string, SteamVR_Action> Actions = new Dictionary<string, SteamVR_Action>();

        public static T GetAction<T>(string name) where T : SteamVR_Action, new()
        {
            // Any name gets a new action here; SteamVR finds only actions from its action sets.
            if (!Actions.TryGetValue(name, out SteamVR_Action action))
            {
                Actions[name] = action = new T { name = name };
            }
            return (T)action;
        }
    }
}
