using System.Collections;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The session countdown: counts Variables.TotalTime seconds of game time, so a paused game
/// (time scale 0) holds it.
/// </summary>
public class Timer : MonoBehaviour
{
    [Tooltip("Raised when the countdown reaches zero.")]
    public UnityEvent OnTimeUp = new UnityEvent();

    private Coroutine _countdown = null;

    /// <summary>
    /// Starts the countdown when the time limit is on and none is running; a running one goes on.
    /// </summary>
    public void Launch()
    {
        if (!Variables.TimeLimit || _countdown != null) return;
        _countdown = StartCoroutine(CountDown());
    }

    private IEnumerator CountDown()
    {
        yield return new WaitForSeconds(Variables.TotalTime);
        _countdown = null;
        OnTimeUp.Invoke();
    }
}
