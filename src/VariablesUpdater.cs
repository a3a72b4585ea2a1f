/*
 * Keeps the session's hit, miss and error counts and mean reaction time in Variables, where they
 * outlast the scene, and tells listeners of every write. Each count setter goes through Set, which
 * writes the field inside Variables and then raises that count's event. The left, right and
 * all-hands counts are kept apart, so writing one hand's count leaves the all-hands count as it
 * is. Awake registers the instance and clears the previous session's results.
 */
using UnityEngine;

/// <summary>
/// The scene's access to the Variables results: each count written here is stored and its change
/// event raised with the new value.
/// </summary>
public class VariablesUpdater : Singleton<VariablesUpdater>
{
    [Tooltip("Raised when a left hand count changes.")]
    public ResultChangeEvents ResultLeftChangeEvents = new ResultChangeEvents();

    [Tooltip("Raised when a right hand count changes.")]
    public ResultChangeEvents ResultRightChangeEvents = new ResultChangeEvents();

    [Tooltip("Raised when a count of all hands changes.")]
    public ResultChangeEvents ResultAllChangeEvents = new ResultChangeEvents();

    [Tooltip("Raised with the new mean reaction time.")]
    public UnityEventFloat ReactionTimeChanged = new UnityEventFloat();

    /// <summary>
    /// Returns the Result object held in Variables, not a copy, so writing its fields directly
    /// stores a count but raises no event.
    /// </summary>
    public Result ResultLeft
    {
        get { return Variables.ResultLeft; }
    }

    public Result ResultRight
    {
        get { return Variables.ResultRight; }
    }

    public Result ResultAll
    {
        get { return Variables.ResultAll; }
    }

    public int HitNumberLeft
    {
        get { return Variables.ResultLeft.HitNumber; }
        // For example, setting 3 stores 3 in Variables.ResultLeft.HitNumber and invokes
        // HitNumberChanged with 3, even when it already was 3.
        set { Set(ref Variables.ResultLeft.HitNumber, value, ResultLeftChangeEvents.HitNumberChanged); }
    }

    public int MissedNumberLeft
    {
        get { return Variables.ResultLeft.MissedNumber; }
        set { Set(ref Variables.ResultLeft.MissedNumber, value, ResultLeftChangeEvents.MissedNumberChanged); }
    }

    public int ErrorNumberLeft
    {
        get { return Variables.ResultLeft.ErrorNumber; }
        set { Set(ref Variables.ResultLeft.ErrorNumber, value, ResultLeftChangeEvents.ErrorNumberChanged); }
    }

    public int HitNumberRight
    {
        get { return Variables.ResultRight.HitNumber; }
        set { Set(ref Variables.ResultRight.HitNumber, value, ResultRightChangeEvents.HitNumberChanged); }
    }

    public int MissedNumberRight
    {
        get { return Variables.ResultRight.MissedNumber; }
        set { Set(ref Variables.ResultRight.MissedNumber, value, ResultRightChangeEvents.MissedNumberChanged); }
    }

    public int ErrorNumberRight
    {
        get { return Variables.ResultRight.ErrorNumber; }
        set { Set(ref Variables.ResultRight.ErrorNumber, value, ResultRightChangeEvents.ErrorNumberChanged); }
    }

    public int HitNumberAll
    {
        get { return Variables.ResultAll.HitNumber; }
        set { Set(ref Variables.ResultAll.HitNumber, value, ResultAllChangeEvents.HitNumberChanged); }
    }

    public int MissedNumberAll
    {
        get { return Variables.ResultAll.MissedNumber; }
        set { Set(ref Variables.ResultAll.MissedNumber, value, ResultAllChangeEvents.MissedNumberChanged); }
    }

    public int ErrorNumberAll
    {
        get { return Variables.ResultAll.ErrorNumber; }
        set { Set(ref Variables.ResultAll.ErrorNumber, value, ResultAllChangeEvents.ErrorNumberChanged); }
    }

    public float ReactionTime
    {
        get { return Variables.ReactionTime; }
        set
        {
            // There is no check for an unchanged value here either, so every write raises
            // ReactionTimeChanged.
            Variables.ReactionTime = value;
            ReactionTimeChanged.Invoke(value);
        }
    }

    /// <summary>
    /// Each Game scene's session starts from zero counts and reaction time.
    /// </summary>
    protected override void Awake()
    {
        // base.Awake sets Instance. The new Results below replace the old objects, so a Result
        // taken from ResultLeft before this call still points at the old session.
        base.Awake();
        Variables.ResultLeft = new Result();
        Variables.ResultRight = new Result();
        Variables.ResultAll = new Result();
        Variables.ReactionTime = 0f;
    }

    /// <summary>
    /// The count is passed by ref so one helper can write any field inside a Variables Result. The
    /// write comes before Invoke, so listeners that read the property see the new value.
    /// </summary>
    private static void Set(ref int count, int value, UnityEventInt changed)
    {
        count = value;
        changed.Invoke(value);
    }
}
