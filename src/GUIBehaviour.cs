/*
 * Binds the settings panel to the shared Variables store and to the table, game and mallet
 * objects. Start copies stored values into the widgets and records each mallet's starting local
 * pose. Only then does it let the change handlers act; before that, each handler guarded by
 * _initialized returns at once. Each handler saves the new value in Variables and pushes it to the
 * table or game, and some adjust linked widgets, such as the two hand offsets or the pot fields
 * that follow the line count. Mallet handlers swap mallet parents, or set tilt, tip rotation and
 * stick scale on the mallets that have a StickScaler.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using SolviraDevelopment.Parameters;
using SolviraDevelopment.TrackerManager;

public class GUIBehaviour : MonoBehaviour
{
    [SerializeField] private TableBehaviour _table;
    [SerializeField] private GameBehaviour _gameBehaviour;

    [SerializeField] private SliderBlockV2 _angleSlider;

    [SerializeField] private SliderBlockV2 _leftHandOffsetSlider;
    [SerializeField] private SliderBlockV2 _rightHandOffsetSlider;
    [SerializeField] private Toggle _separatedHandsToggle;

    [SerializeField] private SliderBlockV2 _heightSlider;
    [SerializeField] private SliderBlockV2 _radiusMinSlider;
    [SerializeField] private SliderBlockV2 _depthSlider;
    [SerializeField] private SliderBlockV2 _disappearTimeSlider;
    [SerializeField] private SliderBlockV2 _trapChanceSlider;

    [SerializeField] private Toggle _vibrationsToggle;

    [SerializeField] private Toggle _advancedSettings;
    [SerializeField] private Dropdown _difficulty;
    [SerializeField] private MalletActivator _malletActivator;

    [SerializeField] private SliderBlockV2 _lineNumberSlider;
    [SerializeField] private GameObject _potNumbers;
    [SerializeField] private InputField _potNumber1;
    [SerializeField] private InputField _potNumber2;
    [SerializeField] private InputField _potNumber3;

    /// <summary>
    /// Gate checked by most handlers; false until Start has filled the widgets, so handlers invoked
    /// earlier change nothing.
    /// </summary>
    private bool _initialized = false;

    [SerializeField] private GameObject _notEnoughSpaceWarning;

    [Header("Trackers")] [SerializeField] private TrackersManager _trackersManager;
    [SerializeField] private GameObject _trackersSettings;
    [SerializeField] private Transform _trackerLeftMallet;
    [SerializeField] private Transform _trackerRightMallet;
    [SerializeField] private Transform _controllerLeftMallet;
    [SerializeField] private Transform _controllerRightMallet;
    [SerializeField] private List<Transform> _otherMallets = new List<Transform>();
    /// <summary>
    /// Mallets from _otherMallets plus the two tracker mallets, built in Start; its indices line up
    /// with _malletBases.
    /// </summary>
    private List<Transform> _allMallets;
    /// <summary>
    /// Local position and rotation of each mallet as recorded in Start, at the same index as in
    /// _allMallets, used to re-seat mallets after a parent swap.
    /// </summary>
    private List<MalletBase> _malletBases;

    [SerializeField] private SliderBlockV2 _malletStickLengthSlider;
    [SerializeField] private SliderBlockV2 _malletTiltSlider;
    [SerializeField] private SliderBlockV2 _malletRotationSlider;

    [SerializeField] private Toggle _malletInvertColors;


    private void Awake()
    {
        // Subscribed in Awake, before any Start runs, so a tracker reported early still opens the
        // tracker settings panel.
        _trackersManager.newTrackerWasDetected.AddListener(DisplayTrackersSettings);
    }

    private void Start()
    {
        Debug.Log("Difficulty: " + Variables.Difficulty);
        if (Variables.Difficulty != Difficulty.None)
        {
            // Assigned while _initialized is still false, so if this raises OnDifficultyChange it
            // returns at once, and the difficulty's base values do not replace the stored values
            // loaded below. The enum value must equal the dropdown index.
            _difficulty.value = (int) Variables.Difficulty;
            Debug.Log("Dropdown difficulty set to: " + (int) Variables.Difficulty);
        }

        // Set before the widgets are filled, so any change callbacks raised by the assignments
        // below pass the guard.
        _initialized = true;

        _angleSlider.RawValue = Variables.TableAngle;

        // Offsets are stored as fractions and shown as percentages; rounding removes float noise,
        // e.g. a stored 0.34999 becomes 35.
        var lho = Mathf.Round(Variables.LeftHandOffset * 100);
        var rho = Mathf.Round(Variables.RightHandOffset * 100);

        _leftHandOffsetSlider.RawValue = lho;
        _rightHandOffsetSlider.RawValue = rho;


        _heightSlider.RawValue = Variables.Height;
        _radiusMinSlider.RawValue = Variables.RadiusMin;
        _depthSlider.RawValue = Variables.Depth;

        _disappearTimeSlider.RawValue = Variables.DisappearTime;
        _trapChanceSlider.RawValue = Variables.TrapChance;

        _vibrationsToggle.isOn = Variables.Vibrations;
        _separatedHandsToggle.isOn = Variables.SeparatedHands;
        // Called directly because a Toggle raises no change event when isOn already holds the
        // assigned value, and the table, mallets and offset slider states still need the stored
        // setting.
        OnSeparatedHandsValueChanged(Variables.SeparatedHands);

        _gameBehaviour.MaxSimultaneousObjects = Variables.SimultaneousObjects;
        // Variables.PotsPerLine must hold at least three entries, one per pot field.
        _potNumber1.text = Variables.PotsPerLine[0].ToString();
        _potNumber2.text = Variables.PotsPerLine[1].ToString();
        _potNumber3.text = Variables.PotsPerLine[2].ToString();

        _lineNumberSlider.RawValue = Variables.LinesNumber;

        _advancedSettings.isOn = Variables.AdvancedSettingsToggled;

        // ToList copies the serialized list, so adding the tracker mallets leaves _otherMallets
        // unchanged.
        _allMallets = _otherMallets.ToList();
        _allMallets.Add(_trackerLeftMallet);
        _allMallets.Add(_trackerRightMallet);

        _malletBases = new List<MalletBase>();
        foreach (var thisMallet in _allMallets)
        {
            // Snapshot of the starting local pose; the invert methods restore it after moving a
            // mallet to the other parent.
            MalletBase thisBase = new MalletBase
                {localPosition = thisMallet.localPosition, localRotation = thisMallet.localRotation};
            _malletBases.Add(thisBase);
        }

        // Stick length is stored as a fraction and shown as a percentage, e.g. 0.8 becomes 80.
        _malletStickLengthSlider.RawValue = Variables.MalletStickLength * 100;
        _malletTiltSlider.RawValue = Variables.MalletTilt;
        _malletRotationSlider.RawValue = Variables.MalletRotation;
    }

    /// <summary>
    /// Swaps the parents of the two tracker mallets and gives each mallet back the local pose it
    /// had at Start, so it keeps the same offset under its new parent. Each call swaps again
    /// whatever _on holds, so two calls restore the original parents.
    /// </summary>
    public void InvertMalletsTrackers(bool _on)
    {
        if (!_initialized) return;

        //Invert parents
        var parent1 = _trackerLeftMallet.parent;
        var parent2 = _trackerRightMallet.parent;

        _trackerLeftMallet.parent = parent2;
        _trackerRightMallet.parent = parent1;


        //Invert positions
        var positionsLeft = _malletBases[_allMallets.IndexOf(_trackerLeftMallet)];
        var positionsRight = _malletBases[_allMallets.IndexOf(_trackerRightMallet)];

        _trackerLeftMallet.localPosition = positionsLeft.localPosition;
        _trackerRightMallet.localPosition = positionsRight.localPosition;

        _trackerLeftMallet.localRotation = positionsLeft.localRotation;
        _trackerRightMallet.localRotation = positionsRight.localRotation;
    }

    /// <summary>
    /// Same swap as InvertMalletsTrackers, for the controller mallets. These are not added to
    /// _allMallets in Start, so they must be among _otherMallets; otherwise IndexOf returns -1 and
    /// the _malletBases lookup throws.
    /// </summary>
    public void InvertMalletsControllers(bool _on)
    {
        if (!_initialized) return;

        //Invert parents
        var parent1 = _controllerLeftMallet.parent;
        var parent2 = _controllerRightMallet.parent;

        _controllerLeftMallet.parent = parent2;
        _controllerRightMallet.parent = parent1;


        //Invert positions
        var positionsLeft = _malletBases[_allMallets.IndexOf(_controllerLeftMallet)];
        var positionsRight = _malletBases[_allMallets.IndexOf(_controllerRightMallet)];

        _controllerLeftMallet.localPosition = positionsLeft.localPosition;
        _controllerRightMallet.localPosition = positionsRight.localPosition;

        _controllerLeftMallet.localRotation = positionsLeft.localRotation;
        _controllerRightMallet.localRotation = positionsRight.localRotation;
    }

    public void OnMalletTiltValueChanged(float degree)
    {
        if (!_initialized) return;

        Variables.MalletTilt = degree;
        UpdateMalletRotation();
    }

    public void OnMalletRotationValueChanged(float degree)
    {
        if (!_initialized) return;

        Variables.MalletRotation = degree;
        UpdateMalletRotation();
    }

    /// <summary>
    /// Sets absolute angles rather than adding to the current ones: the tilt turns each stick
    /// mallet's parent about its X axis and the rotation turns the stick tip about Y, so tilt 20
    /// and rotation 90 give exactly those angles however often this runs.
    /// </summary>
    private void UpdateMalletRotation()
    {
        // Only mallets with a StickScaler are turned; others keep their pose.
        foreach (var thisMallet in _allMallets.Where(thisMallet => thisMallet.GetComponent<StickScaler>() != null))
        {
            thisMallet.parent.localRotation =
                Quaternion.AngleAxis(Variables.MalletTilt, new Vector3(1, 0, 0));
            thisMallet.GetComponent<StickScaler>().Tip.localRotation =
                Quaternion.AngleAxis(Variables.MalletRotation, new Vector3(0, 1, 0));
        }
    }

    /// <summary>
    /// The slider gives a percentage; both the stored value and each StickScaler's scale take the
    /// fraction, e.g. 75 becomes 0.75.
    /// </summary>
    public void OnMalletStickLengthValueChanged(float percentage)
    {
        if (!_initialized) return;

        Variables.MalletStickLength = percentage / 100;
        foreach (var scaler in _allMallets.Select(trans => trans.GetComponent<StickScaler>())
            .Where(scaler => scaler != null)) scaler.scale = percentage / 100;
    }

    /// <summary>
    /// Wired to the tracker detection event in Awake; nothing here hides the panel again.
    /// </summary>
    public void DisplayTrackersSettings()
    {
        _trackersSettings.SetActive(true);
    }

    /// <summary>
    /// Has no _initialized guard. Every listed object must carry a UIEnabler, or the assignment
    /// below throws.
    /// </summary>
    public void ToggleAdvancedSettings(bool on)
    {
        foreach (var uienabler in new[]
        {
            _disappearTimeSlider.gameObject, _trapChanceSlider.gameObject, _angleSlider.gameObject,
            _leftHandOffsetSlider.gameObject, _rightHandOffsetSlider.gameObject, _separatedHandsToggle.gameObject,
            _lineNumberSlider.gameObject, _potNumbers
        }.Select(e => e.GetComponent<UIEnabler>()))
        {
            uienabler.Interactable = on;
        }

        // Re-run because pot field and hand offset slider interactivity depend on
        // _advancedSettings.isOn; both calls do nothing before Start has finished.
        OnLineNumberValueChanged(_lineNumberSlider.Value);
        OnSeparatedHandsValueChanged(_separatedHandsToggle.isOn);

        Variables.AdvancedSettingsToggled = on;
    }

    public void OnAngleValueChanged(float value)
    {
        if (!_initialized) return;

        // The stored angle is truncated to an int while the table gets the exact value, e.g. 12.7
        // stores 12 but tilts the table by 12.7.
        Variables.TableAngle = (int) value;
        _table.Angle = value;
    }

    public void OnHeightValueChanged(float value)
    {
        if (!_initialized) return;

        Variables.Height = value;
        _table.Height = value;
    }

    public void OnRadiusMinValueChanged(float value)
    {
        if (!_initialized) return;

        Variables.RadiusMin = value;
        _table.RadiusMin = value;
    }

    public void OnDepthValueChanged(float value)
    {
        if (!_initialized) return;

        Variables.Depth = value;
        _table.Depth = value;
    }

    public void OnDisappearTimeValueChanged(float value)
    {
        if (!_initialized) return;

        Variables.DisappearTime = value;
        _gameBehaviour.DisappearTime = value;
    }

    public void OnTrapChanceValueChanged(float value)
    {
        if (!_initialized) return;

        // Fractions are truncated, e.g. 12.9 becomes 12 for both the store and the game.
        Variables.TrapChance = (int) value;
        _gameBehaviour.TrapChance = (int) value;
    }

    public void OnDifficultyChange(int difValue)
    {
        if (!_initialized) return;

        // The dropdown index is cast straight to Difficulty, so the dropdown entries must follow
        // the enum order.
        SetDifficulty((Difficulty) difValue);
    }

    /// <summary>
    /// Only moves widgets to the difficulty's base values; nothing is written to Variables here, so
    /// storing and applying them depends on each widget's own change handler.
    /// </summary>
    private void SetDifficulty(Difficulty difficulty)
    {
        if (!_initialized) return;

        var difParameters = Variables.DifficultyBaseValues[difficulty];

        _disappearTimeSlider.RawValue = difParameters.DisappearTime;
        _trapChanceSlider.RawValue = difParameters.TrapChance;
        _angleSlider.RawValue = difParameters.Angle;
        _lineNumberSlider.RawValue = difParameters.LinesNumber;
        _separatedHandsToggle.isOn = difParameters.SeparatedHandsMode;
        _leftHandOffsetSlider.RawValue = difParameters.HandsOffsets[0];
        _rightHandOffsetSlider.RawValue = difParameters.HandsOffsets[1];

        var pots = difParameters.PotsPerLine;
        var potsInputs = new[] {_potNumber1, _potNumber2, _potNumber3};

        // Exactly three pot fields are filled, so the difficulty's PotsPerLine needs at least
        // three values.
        for (var pot = 0; pot < 3; pot++) potsInputs[pot].text = pots[pot].ToString();
    }

    public void OnVibrationsValueChanged(bool on)
    {
        if (!_initialized) return;

        Variables.Vibrations = on;
    }

    public void OnLeftHandOffsetValueChanged(float value)
    {
        if (!_initialized) return;

        // Slider percent to stored fraction, e.g. 35 becomes 0.35.
        var v = value / 100;
        Variables.LeftHandOffset = v;
        _table.LeftSpawnAnglePercentage = v;

        // Keeps the two offsets summing to at least 100. Example: right at 40 and left moved to 50
        // give 90, so right is set to 50; if that raises OnRightHandOffsetValueChanged, 50 + 50 is
        // not below 100 and the chain stops.
        if (_rightHandOffsetSlider.Value + value < 100) _rightHandOffsetSlider.RawValue = 100 - value;
    }

    public void OnRightHandOffsetValueChanged(float value)
    {
        if (!_initialized) return;

        var v = value / 100;
        Variables.RightHandOffset = v;
        _table.RightSpawnAnglePercentage = v;

        // Mirror of the rule in OnLeftHandOffsetValueChanged.
        if (_leftHandOffsetSlider.Value + value < 100) _leftHandOffsetSlider.RawValue = 100 - value;
    }

    public void OnSeparatedHandsValueChanged(bool on)
    {
        if (!_initialized) return;

        Variables.SeparatedHands = on;
        _table.SeparatedHands = on;

        // Offset sliders are editable only with both separated hands and advanced settings on.
        _leftHandOffsetSlider.GetComponent<UIEnabler>().Interactable = on && _advancedSettings.isOn;
        _rightHandOffsetSlider.GetComponent<UIEnabler>().Interactable = on && _advancedSettings.isOn;

        // Shows the mallets that match the setting stored above, so a call without a change leaves
        // them as they are.
        _malletActivator.DoToggle();

        // Every object tagged Score must carry a ScoreSignBehaviour; the tagged objects are looked
        // up again on every call.
        foreach (var scoreSign in GameObject.FindGameObjectsWithTag("Score")
            .Select(score => score.GetComponent<ScoreSignBehaviour>()))
            scoreSign.UpdateVisibility();
    }

    public void OnLineNumberValueChanged(float value)
    {
        if (!_initialized) return;

        var lineV = (int) value;

        Variables.LinesNumber = lineV;

        var potsInputs = new[] {_potNumber1, _potNumber2, _potNumber3};
        // Fields for line indices below the line count stay editable when advanced settings are
        // on, e.g. 2 lines enables fields 0 and 1 only. Each field is then rechecked, so its
        // minimum follows its new editable state.
        for (var i = 0; i < 3; i++)
        {
            var inter = i < lineV && _advancedSettings.isOn;
            potsInputs[i].interactable = inter;

            OnPotNumberValueChanged(i, potsInputs[i].text);
        }

        _table.SpawnerLines = lineV;
        _gameBehaviour.MaxSimultaneousObjects = Variables.SimultaneousObjects;
    }

    public void OnPotNumber1ValueChanged(string value)
    {
        OnPotNumberValueChanged(0, value);
    }

    public void OnPotNumber2ValueChanged(string value)
    {
        OnPotNumberValueChanged(1, value);
    }

    public void OnPotNumber3ValueChanged(string value)
    {
        OnPotNumberValueChanged(2, value);
    }

    private void OnPotNumberValueChanged(int lineIdx, string value)
    {
        if (!_initialized) return;

        var intValue = 0;
        // Text that is not an integer, such as an empty field, is ignored and leaves the stored
        // count unchanged.
        if (!int.TryParse(value, out intValue)) return;

        var inputs = new[] {_potNumber1, _potNumber2, _potNumber3};
        // Editable fields need at least one pot; locked ones may hold zero.
        var minValue = inputs[lineIdx].interactable ? 1 : 0;

        // Out-of-range values are clamped and written back to the field, e.g. 45 becomes 30, and 0
        // in an editable field becomes 1.
        if (intValue < minValue || intValue > 30)
        {
            intValue = intValue < minValue ? minValue : 30;
            inputs[lineIdx].text = intValue.ToString();
        }

        Variables.PotsPerLine[lineIdx] = intValue;
        // The shared PotsPerLine array is handed to the table, and the object cap is recomputed
        // from Variables after each change.
        _table.PotsPerLine = Variables.PotsPerLine;
        _gameBehaviour.MaxSimultaneousObjects = Variables.SimultaneousObjects;
    }

    public void OnSpawnerNumberRespectChanged(bool[] lineRespect)
    {
        // Only the first LinesNumber flags count, e.g. [true, false, false] with one line hides
        // the warning; with no flags taken, All is true and the warning is hidden.
        var allLinesRespect = lineRespect.Take(Variables.LinesNumber).All(respect => respect);
        _notEnoughSpaceWarning.SetActive(!allLinesRespect);
    }

    /// <summary>
    /// Local pose snapshot of one mallet, stored by value in _malletBases.
    /// </summary>
    private struct MalletBase
    {
        public Vector3 localPosition;
        public Quaternion localRotation;
    }
}
