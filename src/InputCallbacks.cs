/*
 * Maps shortcut actions onto the settings widgets and play buttons instead of changing values
 * directly, so each change passes through the same handlers a click or drag would. Sliders move in
 * steps of five percent of their range, clamped at the ends.
 */
using UnityEngine;
using UnityEngine.UI;
using SolviraDevelopment.Parameters;

public class InputCallbacks : MonoBehaviour
{
    [SerializeField] private GameObject _startButton;
    [SerializeField] private GameObject _pauseButton;
    [SerializeField] private GameBehaviour _gameBehaviour;
    [SerializeField] private Dropdown _difficultyDropdown;
    [SerializeField] private SliderBlock _radiusMinSlider;
    [SerializeField] private SliderBlock _depthSlider;
    [SerializeField] private SliderBlock _heightSlider;
    [SerializeField] private SliderBlock _angleSlider;
    [SerializeField] private SliderBlock _leftHandOffsetSlider;
    [SerializeField] private SliderBlock _rightHandOffsetSlider;
    [SerializeField] private Toggle _separatedHandsMode;
    [SerializeField] private Toggle _vibrations;

    /// <summary>
    /// The start button wins when it is active in the hierarchy; otherwise the pause button's click
    /// is replayed.
    /// </summary>
    public void TogglePause()
    {
        if (_startButton.activeInHierarchy) _startButton.GetComponent<Button>().onClick.Invoke();
        else _pauseButton.GetComponent<Button>().onClick.Invoke();
    }

    public void IncreaseDifficulty()
    {
        // Sporty is the highest dropdown entry reached by the keys.
        _difficultyDropdown.value = Mathf.Min((int)Difficulty.Sporty, _difficultyDropdown.value + 1);
    }

    public void DecreaseDifficulty()
    {
        // Floors at dropdown index 0.
        _difficultyDropdown.value = Mathf.Max(0, _difficultyDropdown.value - 1);
    }

    public void IncreaseRadiusMin()
    {
        IncreaseSlider(_radiusMinSlider);
    }

    public void DecreaseRadiusMin()
    {
        DecreaseSlider(_radiusMinSlider);
    }

    public void IncreaseDepth()
    {
        IncreaseSlider(_depthSlider);
    }

    public void DecreaseDepth()
    {
        DecreaseSlider(_depthSlider);
    }

    public void IncreaseHeight()
    {
        IncreaseSlider(_heightSlider);
    }

    public void DecreaseHeight()
    {
        DecreaseSlider(_heightSlider);
    }

    public void IncreaseAngle()
    {
        IncreaseSlider(_angleSlider);
    }

    public void DecreaseAngle()
    {
        DecreaseSlider(_angleSlider);
    }

    public void IncreaseLeftHandOffset()
    {
        IncreaseSlider(_leftHandOffsetSlider);
    }

    public void DecreaseLeftHandOffset()
    {
        DecreaseSlider(_leftHandOffsetSlider);
    }

    public void IncreaseRightHandOffset()
    {
        IncreaseSlider(_rightHandOffsetSlider);
    }

    public void DecreaseRightHandOffset()
    {
        DecreaseSlider(_rightHandOffsetSlider);
    }

    public void ToggleSeparatedHandsMode()
    {
        // Setting isOn to the opposite value raises the toggle's change event, which runs whatever
        // handler is wired to it.
        _separatedHandsMode.isOn = !_separatedHandsMode.isOn;
    }

    public void ToggleVibrations()
    {
        _vibrations.isOn = !_vibrations.isOn;
    }

    /// <summary>
    /// The step is a share of the slider's full range, e.g. a 0 to 200 range with the default 0.05
    /// gives 10.
    /// </summary>
    private float GetSliderStep(SliderBlock slider, float stepPercentage = 0.05f)
    {
        return (slider.GetMaxValue() - slider.GetMinValue()) * stepPercentage;
    }

    private void IncreaseSlider(SliderBlock slider)
    {
        // Clamped at the top, e.g. 195 on a 0 to 200 range becomes 200 rather than 205.
        var newV = Mathf.Min(slider.GetValue() + GetSliderStep(slider), slider.GetMaxValue());
        slider.SetValue(newV);
    }

    private void DecreaseSlider(SliderBlock slider)
    {
        // Clamped at the bottom in the same way.
        var newV = Mathf.Max(slider.GetValue() - GetSliderStep(slider), slider.GetMinValue());
        slider.SetValue(newV);
    }
}
