/*
 * Keeps the menu's controls, the static Variables settings and the table preview in step. Start
 * copies every control's current value into Variables and the table, then sets _initialized;
 * difficulty presets are ignored until then. Each handler writes one setting and adjusts related
 * controls where needed: a preset rewrites the advanced sliders, the toggle and the pot fields,
 * the two hand offsets are kept summing to at least 100, and the line count decides which pot
 * fields are editable. Whether advanced controls are interactable depends on the advanced-settings
 * toggle and, for the offsets, on separated-hands mode.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using SolviraDevelopment.Parameters;
using SolviraDevelopment.TrackerManager;

public class MenuGUIBehaviour : MonoBehaviour {
  [SerializeField]
  Toggle _timeLimitToggle;
  [SerializeField]
  SliderBlockV2 _gameDurationSlider;
  [SerializeField]
  SliderBlockV2 _radiusMinSlider;
  [SerializeField]
  SliderBlockV2 _depthSlider;
  [SerializeField]
  SliderBlockV2 _heightSlider;
  [SerializeField]
  Toggle _advancedSettings;
  [SerializeField]
  SliderBlockV2 _disappearTimeSlider;
  [SerializeField]
  SliderBlockV2 _trapChanceSlider;
  [SerializeField]
  SliderBlockV2 _tableAngleSlider;
  [SerializeField]
  SliderBlockV2 _leftHandOffsetSlider;
  [SerializeField]
  SliderBlockV2 _rightHandOffsetSlider;
  [SerializeField]
  Toggle _separatedHandsToggle;
  [SerializeField]
  Toggle _vibrationsToggle;
  [SerializeField]
  SliderBlockV2 _lineNumberSlider;
  [SerializeField]
  GameObject _potNumbers;
  [SerializeField]
  InputField _potNumber1, _potNumber2, _potNumber3;
  [SerializeField]
  [Tooltip("The difficulty dropdown, only there for the GP")]
  Dropdown _difficultyDropdown;
  [SerializeField]
  ToggleButton _veryEasyButton, _easyButton, _mediumButton, _hardButton, _expertButton;
  [SerializeField]
  GameObject _separatedHandsLegend;
  [SerializeField]
  GameObject _notEnoughSpaceWarning;
  [SerializeField]
  TableBehaviour _table;
  [Header("Trackers")]
  [SerializeField]
  TrackersManager _trackersManager;
  [SerializeField]
  GameObject _trackersSettings;



  bool _initialized = false;

  void Awake() {
    // Any newly detected tracker reveals the tracker settings panel; nothing here hides it again.
    _trackersManager.newTrackerWasDetected.AddListener(DisplayTrackersSettings);
  }

  // Use this for initialization
  void Start() {
    Variables.SetByMenu = true;
    // The button order matches the dropdown indices, so the stored dropdown index picks which
    // difficulty button starts pressed. A preset handler this click may reach is ignored, because
    // _initialized is still false.
    ToggleButton[] difficultyButtons = { _veryEasyButton, _easyButton, _mediumButton, _hardButton, _expertButton };
    difficultyButtons[_difficultyDropdown.value].Click(false, false);
    Variables.TimeLimit = _timeLimitToggle.isOn;
    Variables.TotalTime = _gameDurationSlider.Value;

    Variables.RadiusMin = _radiusMinSlider.Value;
    _table.RadiusMin = _radiusMinSlider.Value;

    Variables.Depth = _depthSlider.Value;
    _table.Depth = _depthSlider.Value;

    Variables.Height = _heightSlider.Value;
    _table.Height = _heightSlider.Value;

    Variables.DisappearTime = _disappearTimeSlider.Value;
    Variables.TrapChance = (int)_trapChanceSlider.Value;
    Variables.TableAngle = (int)_tableAngleSlider.Value;
    _table.Angle = _tableAngleSlider.Value;
    Variables.LeftHandOffset = _leftHandOffsetSlider.Value;
    // The handler then overwrites Variables.LeftHandOffset with value/100, updates the table and
    // may raise the right slider.
    OnLeftHandOffsetValueChanged(Variables.LeftHandOffset);
    Variables.RightHandOffset = _rightHandOffsetSlider.Value;
    OnRightHandOffsetValueChanged(Variables.RightHandOffset);
    Variables.SeparatedHands = _separatedHandsToggle.isOn;
    OnSeparatedHandsValueChanged(Variables.SeparatedHands);
    Variables.LinesNumber = (int)_lineNumberSlider.Value;
    // This also locks the pot fields beyond the line count and clamps every field's value.
    OnLineNumberValueChanged(Variables.LinesNumber);
    // int.Parse throws if any pot field holds text that is not an integer, which ends Start before
    // _initialized is set.
    Variables.PotsPerLine = new int[] {
      int.Parse(_potNumber1.text),
      int.Parse(_potNumber2.text),
      int.Parse(_potNumber3.text)
    };
    Variables.Vibrations = _vibrationsToggle.isOn;
    _initialized = true;
  }

  public void OnMalletStickLengthValueChanged(float value) {
    // Stored as a hundredth of the slider value, so 35 becomes 0.35.
    Variables.MalletStickLength = value / 100;
  }

  public void OnMalletTiltValueChanged(float degree){
    Variables.MalletTilt = degree;
  }

  public void OnMalletRotationValueChanged(float degree){
    Variables.MalletRotation = degree;
  }

  public void ToggleAdvancedSettings(bool on) {
    // Each listed object must carry a UIEnabler, since the result of GetComponent is used
    // directly.
    UIEnabler[] enablerArr = (new [] {
      _disappearTimeSlider.gameObject,
      _trapChanceSlider.gameObject,
      _tableAngleSlider.gameObject,
      _leftHandOffsetSlider.gameObject,
      _rightHandOffsetSlider.gameObject,
      _separatedHandsToggle.gameObject,
      _lineNumberSlider.gameObject,
      _potNumbers
    }).Select((e) => e.GetComponent<UIEnabler>()).ToArray();
    foreach(var e in enablerArr) {
      e.Interactable = on;
    }
    // These two handlers read _advancedSettings.isOn, so they are rerun to re-derive which pot
    // fields and offset sliders are interactable.
    OnLineNumberValueChanged(_lineNumberSlider.Value);
    OnSeparatedHandsValueChanged(_separatedHandsToggle.isOn);

    Variables.AdvancedSettingsToggled = on;
  }

  public void OnPeacefulClicked() {
    SetDifficulty(Difficulty.Peaceful);
  }

  public void OnLightClicked() {
    SetDifficulty(Difficulty.Light);
  }

  public void OnActiveClicked() {
    SetDifficulty(Difficulty.Active);
  }

  public void OnVeryActiveClicked() {
    SetDifficulty(Difficulty.VeryActive);
  }

  public void OnSportyClicked() {
    SetDifficulty(Difficulty.Sporty);
  }

  private void SetDifficulty(Difficulty difficulty) {
    if (!_initialized) {
      return;
    }

    Debug.Log($"Set Difficulty to {difficulty}");
    Variables.Difficulty = difficulty;

    // HandsOffsets[0] is the left offset and [1] the right, and PotsPerLine needs at least three
    // entries.
    DifficultyParam difficultyParam = Variables.DifficultyBaseValues[difficulty];
    _disappearTimeSlider.RawValue = difficultyParam.DisappearTime;
    _trapChanceSlider.RawValue = difficultyParam.TrapChance;
    _tableAngleSlider.RawValue = difficultyParam.Angle;
    _lineNumberSlider.RawValue = difficultyParam.LinesNumber;
    _separatedHandsToggle.isOn = difficultyParam.SeparatedHandsMode;
    _leftHandOffsetSlider.RawValue = difficultyParam.HandsOffsets[0];
    _rightHandOffsetSlider.RawValue = difficultyParam.HandsOffsets[1];

    int[] potsPerLine = difficultyParam.PotsPerLine;
    InputField[] potInputFields = new[] { _potNumber1, _potNumber2, _potNumber3 };
    for (int i = 0; i < 3; ++i) {
      potInputFields[i].text = potsPerLine[i].ToString();
    }

    // Difficulty values and dropdown indices are used interchangeably, here and in
    // OnGPDifficultyDropdownChanged.
    _difficultyDropdown.value = (int)difficulty;
  }

  public void OnDifficultyDisabled() {
    Variables.Difficulty = Difficulty.None;
    Debug.Log($"Set Difficulty to {Difficulty.None}");
  }

  public void OnGPDifficultyDropdownChanged(int index) {
    ToggleButton[] difficultyButtons = { _veryEasyButton, _easyButton, _mediumButton, _hardButton, _expertButton };
    ToggleButton buttonToClick = difficultyButtons[index];
    // Only a button that is not already pressed gets clicked, so the button row follows the
    // dropdown without clicking the current button again.
    if (!buttonToClick.Pressed) {
      buttonToClick.Click(true, true);
    }
    SetDifficulty((Difficulty)index);
  }

  public void OnTimeLimitValueChanged(bool on) {
    Variables.TimeLimit = on;
    // The game duration can be edited only while the time limit is on.
    _gameDurationSlider.GetComponent<UIEnabler>().Interactable = on;
  }

  public void OnGameDurationValueChanged(float value) {
    Variables.TotalTime = value;
  }

  public void OnRadiusMinValueChanged(float value) {
    Variables.RadiusMin = value;
    _table.RadiusMin = value;
  }

  public void OnDepthValueChanged(float value) {
    Variables.Depth = value;
    _table.Depth = value;
  }

  public void OnHeightValueChanged(float value) {
    Variables.Height = value;
    _table.Height = value;
  }

  public void OnDisappearTimeValueChanged(float value) {
    Variables.DisappearTime = value;
  }

  public void OnTrapChanceValueChanged(float value) {
    // The cast truncates, so 12.7 becomes 12; the table angle is truncated the same way.
    Variables.TrapChance = (int)value;
  }

  public void OnTableAngleValueChanged(float value) {
    Variables.TableAngle = (int)value;
    _table.Angle = value;
  }

  public void OnVibrationsValueChanged(bool on) {
    Debug.Log("Vibrations changed to " + on.ToString());
    Variables.Vibrations = on;
  }

  public void OnLeftHandOffsetValueChanged(float value) {
    Debug.Log($"leftHandOffset = {value}");
    // Sliders hold percentages, while Variables and the table get fractions: 30 becomes 0.3.
    Variables.LeftHandOffset = value / 100;
    _table.LeftSpawnAnglePercentage = value / 100;
    // Keeps the two offsets summing to at least 100. Example: setting left to 30 while right is 60
    // gives 90, so right is raised to 70.
    if (_rightHandOffsetSlider.Value + value < 100) {
      _rightHandOffsetSlider.RawValue = 100 - value;
    }
  }

  public void OnRightHandOffsetValueChanged(float value) {
    Debug.Log($"rightHandOffset = {value}");
    Variables.RightHandOffset = value / 100;
    _table.RightSpawnAnglePercentage = value / 100;
    if (_leftHandOffsetSlider.Value + value < 100) {
      _leftHandOffsetSlider.RawValue = 100 - value;
    }
  }

  public void OnSeparatedHandsValueChanged(bool on) {
    Variables.SeparatedHands = on;
    _table.SeparatedHands = on;
    // The offset sliders are editable only in separated-hands mode with advanced settings on.
    _leftHandOffsetSlider.GetComponent<UIEnabler>().Interactable = on && _advancedSettings.isOn;
    _rightHandOffsetSlider.GetComponent<UIEnabler>().Interactable = on && _advancedSettings.isOn;
    _separatedHandsLegend.SetActive(on);
  }

  public void OnLineNumberValueChanged(float value) {
    int lineNumber = (int)value;
    Variables.LinesNumber = lineNumber;
    _table.SpawnerLines = lineNumber;
    InputField[] potNumbers = { _potNumber1, _potNumber2, _potNumber3 };
    for (int i = 0; i < 3; ++i) {
      // Fields beyond the line count are locked: with 2 lines, the third field is read-only.
      var enabled = i < lineNumber && _advancedSettings.isOn;
      potNumbers[i].interactable = enabled;
      // Interactability is set first, and revalidating then moves the field's floor between 0 and
      // 1, so an enabled field holding 0 is raised to 1.
      OnPotNumberValueChanged(i, potNumbers[i].text);
    }
  }

  public void OnPotNumber1ValueChanged(string value) {
    OnPotNumberValueChanged(0, value);
  }

  public void OnPotNumber2ValueChanged(string value) {
    OnPotNumberValueChanged(1, value);
  }

  public void OnPotNumber3ValueChanged(string value) {
    OnPotNumberValueChanged(2, value);
  }

  private void OnPotNumberValueChanged(int lineIdx, string value) {
    int newVal = 0;
    // Text that is not an integer, including an empty field, leaves the setting unchanged.
    if (!int.TryParse(value, out newVal)) {
      return;
    }
    InputField[] potNumbers = { _potNumber1, _potNumber2, _potNumber3 };
    bool enabled = potNumbers[lineIdx].interactable;
    int minVal = enabled ? 1 : 0;
    // Clamps the value to the range from the floor to 30 and writes it back to the field: 45
    // becomes 30, and 0 in an enabled field becomes 1.
    if (newVal < minVal || newVal > 30) {
      newVal = newVal < minVal ? minVal : 30;
      potNumbers[lineIdx].text = newVal.ToString();
    }
    Variables.PotsPerLine[lineIdx] = newVal;
    _table.PotsPerLine = Variables.PotsPerLine;
  }

  public void OnSpawnerNumberRespectChanged(bool[] lineRespect) {
    // Only the first LinesNumber flags count. The warning shows if any of them is false, and stays
    // hidden when there are none to check.
    var allLinesRespect = lineRespect.Take(Variables.LinesNumber).All(respect => respect);
    _notEnoughSpaceWarning.SetActive(!allLinesRespect);
  }

  public void DisplayTrackersSettings() {
    _trackersSettings.SetActive(true);
  }


}
