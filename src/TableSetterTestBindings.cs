using UnityEngine;
using SolviraDevelopment.Parameters;
using UnityEngine.UI;


public class TableSetterTestBindings : MonoBehaviour {
    [SerializeField] private TableSetter _tableSetter;

    [Space]

    [SerializeField] private SliderBlock _tableAngle;
    [SerializeField] private SliderBlock _distanceFromTheTable;
    [SerializeField] private SliderBlock _tableDepth;
    [SerializeField] private SliderBlock _tableHeight;

    [SerializeField] private Toggle _separatedHands;
    [SerializeField] private SliderBlock _offsetLeftHand;
    [SerializeField] private SliderBlock _offsetRightHand;

    [SerializeField] private SliderBlock _linesNumber;

    [SerializeField] private InputField _potsLine1;
    [SerializeField] private InputField _potsLine2;
    [SerializeField] private InputField _potsLine3;
    [SerializeField] private Image _potsWarning;

    void Start() {
        MonoBehaviour[] _bindings = new MonoBehaviour[] { _tableSetter, _tableAngle, _distanceFromTheTable, _tableDepth,
            _tableHeight, _separatedHands, _offsetLeftHand, _offsetRightHand, _linesNumber, _potsLine1,
            _potsLine2, _potsLine3, _potsWarning}; //pour enlever les warning

        // Runs once; calling Bind again would add a second listener to every control, so each
        // change would be sent twice.
        Bind();
    }

    void Bind() {
        _tableAngle.OnValueChanged.AddListener((val) => { _tableSetter.SetTableAngle(val); });
        _distanceFromTheTable.OnValueChanged.AddListener((val) => { _tableSetter.SetDistanceFromTheTable(val); });
        _tableDepth.OnValueChanged.AddListener((val) => { _tableSetter.SetTableDepth(val); });
        _tableHeight.OnValueChanged.AddListener((val) => { _tableSetter.SetTableHeight(val); });

        _separatedHands.onValueChanged.AddListener((val) => { _tableSetter.SetSeparatedHands(val); });
        _offsetLeftHand.OnValueChanged.AddListener((val) => { _tableSetter.SetOffsetLeftHand(val); });
        _offsetRightHand.OnValueChanged.AddListener((val) => { _tableSetter.SetOffsetRightHand(val); });

        // The cast truncates toward zero, so a slider value of 2.7 sets 2 lines.
        _linesNumber.OnValueChanged.AddListener((val) => { _tableSetter.SetLinesNumber((int)val); });

        _potsLine1.onValueChanged.AddListener((val) => { OnPotNumberChanged(0, val); });
        _potsLine2.onValueChanged.AddListener((val) => { OnPotNumberChanged(1, val); });
        _potsLine3.onValueChanged.AddListener((val) => { OnPotNumberChanged(2, val); });
    }

    /// <summary>
    /// Returns null for any text int.TryParse rejects, such as an empty string, "3.5" or a number
    /// outside the int range.
    /// </summary>
    int? parseToIntOrNull(string text) {
        int n;
        bool isNumeric = int.TryParse(text, out n);
        if (isNumeric)
            return n;
        else
            return null;
    }

    void OnPotNumberChanged(int lineIndex, string newValue) {
        // Text that does not parse, including a cleared field, is sent as 0 pots rather than
        // skipped, so the setter still validates it.
        bool isValid = _tableSetter.SetPotNumberForLine(lineIndex, parseToIntOrNull(newValue) ?? 0);
        // Only the most recent edit decides the warning, so a valid count on one line hides a
        // warning raised by another line.
        _potsWarning.gameObject.SetActive(!isValid);
    }

}
