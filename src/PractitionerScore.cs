/*
 * Shows a training session's results per hand (left, right and both) as text, and recomputes a
 * percentage-style score each time a count changes. In Start, nine count-changed events from the
 * VariablesUpdater singleton are wired to Set, which writes the new count into the matching Text
 * and then calls RefreshScore for that hand. The SetResult methods take the other path, writing
 * all three counts from a Result at once. RefreshScore reads the score from
 * Variables.GetPractitionerScore and writes it to both a visible field and a GP field. Reaction
 * time is written separately through SetReactionTime.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Which presents resutls of cognitve training to the user.
/// </summary>
public class PractitionerScore : MonoBehaviour
{
    [Header("Visible fields")]
    [SerializeField]
    [Tooltip("Score left text value.")]
    private Text _scoreLeft;
    [SerializeField]
    [Tooltip("Score right text value.")]
    private Text _scoreRight;
    [SerializeField]
    [Tooltip("Score all text value.")]
    private Text _scoreAll;
    [SerializeField]
    [Tooltip("Reaction time text value.")]
    private Text _reactionTime;
    [SerializeField]
    [Tooltip("Hit mushrooms left text value.")]
    private Text _hitMushroomsLeft;
    [SerializeField]
    [Tooltip("Hit mushrooms right text value.")]
    private Text _hitMushroomsRight;
    [SerializeField]
    [Tooltip("Hit mushrooms all text value.")]
    private Text _hitMushroomsAll;
    [SerializeField]
    [Tooltip("Missed mushrooms left text value.")]
    private Text _missedMushroomsLeft;
    [SerializeField]
    [Tooltip("Missed mushrooms right text value.")]
    private Text _missedMushroomsRight;
    [SerializeField]
    [Tooltip("Missed mushrooms all text value.")]
    private Text _missedMushroomsAll;
    /// <summary>
    /// These three Text fields receive the ErrorNumber counts, even though their tooltips speak of
    /// hit flowers.
    /// </summary>
    [SerializeField]
    [Tooltip("Hit flowers left text value.")]
    private Text _errorsLeft;
    [SerializeField]
    [Tooltip("Hit flowers right text value.")]
    private Text _errorsRight;
    [SerializeField]
    [Tooltip("Hit flowers all text value.")]
    private Text _errorsAll;

    /// <summary>
    /// The GP fields copy the visible score and reaction-time text, except that a NaN score shows
    /// "0" here and "-" in the visible field.
    /// </summary>
    [Header("GP hidden fields")]
    [SerializeField]
    [Tooltip("Score text value.")]
    private Text _GPScoreLeft;
    [SerializeField]
    [Tooltip("Score text value.")]
    private Text _GPScoreRight;
    [SerializeField]
    [Tooltip("Score text value.")]
    private Text _GPScoreAll;
    [SerializeField]
    [Tooltip("Reaction time text value.")]
    private Text _GPReactionTime;

    private void Start()
    {
        // The subscriptions are made in Start, so the singleton and its event objects must be
        // ready by the time this component starts.
        VariablesUpdater variablesUpdater = Singleton<VariablesUpdater>.Instance;

        // Each lambda captures its target Text and hand, so the single Set method can handle all
        // nine events.
        variablesUpdater.ResultLeftChangeEvents.HitNumberChanged.AddListener(val => Set(_hitMushroomsLeft, val, HitMethod.LeftHand));
        variablesUpdater.ResultLeftChangeEvents.MissedNumberChanged.AddListener(val => Set(_missedMushroomsLeft, val, HitMethod.LeftHand));
        variablesUpdater.ResultLeftChangeEvents.ErrorNumberChanged.AddListener(val => Set(_errorsLeft, val, HitMethod.LeftHand));
        variablesUpdater.ResultRightChangeEvents.HitNumberChanged.AddListener(val => Set(_hitMushroomsRight, val, HitMethod.RightHand));
        variablesUpdater.ResultRightChangeEvents.MissedNumberChanged.AddListener(val => Set(_missedMushroomsRight, val, HitMethod.RightHand));
        variablesUpdater.ResultRightChangeEvents.ErrorNumberChanged.AddListener(val => Set(_errorsRight, val, HitMethod.RightHand));
        variablesUpdater.ResultAllChangeEvents.HitNumberChanged.AddListener(val => Set(_hitMushroomsAll, val, HitMethod.AnyHand));
        variablesUpdater.ResultAllChangeEvents.MissedNumberChanged.AddListener(val => Set(_missedMushroomsAll, val, HitMethod.AnyHand));
        variablesUpdater.ResultAllChangeEvents.ErrorNumberChanged.AddListener(val => Set(_errorsAll, val, HitMethod.AnyHand));
    }

    /// <summary>
    /// All three counts are written before a single refresh, whereas the event path refreshes once
    /// for each changed count.
    /// </summary>
    public void SetResultLeft(Result result)
    {
        _hitMushroomsLeft.text = result.HitNumber.ToString();
        _missedMushroomsLeft.text = result.MissedNumber.ToString();
        _errorsLeft.text = result.ErrorNumber.ToString();

        RefreshScore(HitMethod.LeftHand);
    }

    public void SetResultRight(Result result)
    {
        _hitMushroomsRight.text = result.HitNumber.ToString();
        _missedMushroomsRight.text = result.MissedNumber.ToString();
        _errorsRight.text = result.ErrorNumber.ToString();

        RefreshScore(HitMethod.RightHand);
    }

    public void SetResultAll(Result result)
    {
        _hitMushroomsAll.text = result.HitNumber.ToString();
        _missedMushroomsAll.text = result.MissedNumber.ToString();
        _errorsAll.text = result.ErrorNumber.ToString();

        RefreshScore(HitMethod.AnyHand);
    }

    private void Set(Text text, int value, HitMethod hitMethod)
    {
        text.text = value.ToString();
        RefreshScore(hitMethod);
    }

    /// <summary>
    /// Refreshes the score values.
    /// </summary>
    public void RefreshScore(HitMethod hitMethod)
    {
        // Each hand has its own pair of score fields, and any other HitMethod value throws
        // KeyNotFoundException.
        switch (hitMethod)
        {
            case HitMethod.LeftHand:
                RefreshScore(Variables.GetPractitionerScore(hitMethod), _scoreLeft, _GPScoreLeft);
                break;
            case HitMethod.RightHand:
                RefreshScore(Variables.GetPractitionerScore(hitMethod), _scoreRight, _GPScoreRight);
                break;
            case HitMethod.AnyHand:
                RefreshScore(Variables.GetPractitionerScore(hitMethod), _scoreAll, _GPScoreAll);
                break;
            default:
                throw new System.Collections.Generic.KeyNotFoundException();
        }
    }

    private void RefreshScore(float practitionerScore, Text score, Text gpScore)
    {
        // A NaN score shows as "-" in the visible field and as "0" in the GP field, and the method
        // returns before any rounding.
        if (float.IsNaN(practitionerScore))
        {
            score.text = "-";
            gpScore.text = "0";
            return;
        }

        // The fractional score is shown as a whole percentage; for example, 0.756 becomes 75.6 and
        // is rounded to 76.
        score.text = Mathf.RoundToInt(practitionerScore * 100).ToString();
        gpScore.text = score.text;
    }

    /// <summary>
    /// Sets the reaction time value.
    /// </summary>
    /// <param name="reactionTime">Reaction time value</param>
    public void SetReactionTime(float reactionTime)
    {
        // The F2 format keeps two decimals, so 0.4567 is shown as "0.46", with the decimal
        // separator taken from the current culture.
        _reactionTime.text = string.Format("{0:F2}", reactionTime);
        _GPReactionTime.text = _reactionTime.text;
    }
}
