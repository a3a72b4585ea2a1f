using System.Collections;
using UnityEngine;

/// <summary>
/// Fades this renderer's material alpha from its starting colour to transparent.
/// </summary>
[RequireComponent(typeof(MeshRenderer))]
public class FadeBehaviour : MonoBehaviour
{
    /// <summary>
    /// The delay before fading
    /// </summary>
    [SerializeField]
    [Tooltip("The delay before fading")]
    private float _delay;

    /// <summary>
    /// The time to fade (in seconds)
    /// </summary>
    [SerializeField]
    [Tooltip("The time to fade (in seconds)")]
    private float _timeToFade = 1f;

    private Color _initialColor;
    private Color _transparentColor;
    private float _progress = 0;
    private const float _frequency = (1 / 60f);
    private Coroutine _fadeCoroutine;
    private float _lastTime;

    private void Awake()
    {
        // Reading material gives this renderer its own copy; the colours are captured once.
        Material mat = GetComponent<MeshRenderer>().material;

        _initialColor = mat.color;

        // The target keeps the RGB and zeroes only the alpha.
        _transparentColor = _initialColor;
        _transparentColor.a = 0f;
    }

    /// <summary>
    /// Launch the fading animation
    /// </summary>
    /// <param name="reset">If true, restarts the animation</param>
    public void Play(bool reset = true)
    {
        if (reset)
        {
            Cancel();
        }
        else
        {
            // Without reset, the fade continues from its current progress.
            Pause();
        }

        // A coroutine cannot start on an inactive object; then only the reset or pause applies.
        if (isActiveAndEnabled)
        {
            _fadeCoroutine = StartCoroutine(Fade());
        }
    }

    /// <summary>
    /// Pause the animation
    /// </summary>
    public void Pause()
    {
        if (_fadeCoroutine == null)
        {
            return;
        }

        StopCoroutine(_fadeCoroutine);
    }

    /// <summary>
    /// Stop the animation and show its final state
    /// </summary>
    public void JumpToEnd()
    {
        Pause();
        _progress = 1;
        UpdateColor();
    }

    /// <summary>
    /// When you need to cancel the fading, call this
    /// </summary>
    public void Cancel()
    {
        Pause();
        _progress = 0;
        UpdateColor();
    }

    /// <summary>
    /// Update the renderer fading color
    /// </summary>
    private void UpdateColor()
    {
        var meshRenderer = GetComponent<MeshRenderer>();
        // Each call assigns a fresh copy of the material with the lerped colour and destroys the
        // copy it replaces.
        Material mat = new Material(meshRenderer.material);
        mat.color = Color.Lerp(_initialColor, _transparentColor, _progress);
        Destroy(meshRenderer.material);
        meshRenderer.material = mat;
    }

    /// <summary>
    /// Do the fading
    /// </summary>
    private IEnumerator Fade()
    {
        // The delay applies again on every Play, including when resuming.
        yield return new WaitForSeconds(_delay);
        _lastTime = Time.time;

        while (_progress < 1)
        {
            float time = Time.time;
            // Uses the elapsed game time, not the nominal wait, so uneven waits still add up to
            // _timeToFade.
            float deltaTime = time - _lastTime;
            // E.g. with _timeToFade 1, 0.02 s elapsed adds 0.02; progress may pass 1, which Lerp
            // clamps.
            _progress += deltaTime / _timeToFade;
            UpdateColor();
            _lastTime = time;

            // Waits at least 1/60 s, and at least one frame, between steps.
            yield return new WaitForSeconds(_frequency);
        }
    }
}
