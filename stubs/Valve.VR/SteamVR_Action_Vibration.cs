// Stand-in for Valve.VR.SteamVR_Action_Vibration: Execute records each pulse in Pulses.
using System.Collections.Generic;

namespace Valve.VR
{
    public class SteamVR_Action_Vibration : SteamVR_Action
    {
        public readonly record struct Pulse(float SecondsFromNow, float DurationSeconds, float Frequency, float Amplitude,
            SteamVR_Input_Sources InputSource);

        /// <summary>Every pulse sent so far, for a run or test to read (and clear).</summary>
        public static readonly List<Pulse> Pulses = new List<Pulse>();

        public void Execute(float secondsFromNow, float durationSeconds, float frequency, float amplitude,
            SteamVR_Input_Sources inputSource)
        {
            Pulses.Add(new Pulse(secondsFromNow, durationSeconds, frequency, amplitude, inputSource));
        }
    }
}
