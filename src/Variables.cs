using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The session's settings and results, kept in memory across the Menu and Game scenes.
/// </summary>
public static class Variables
{
    public static Difficulty Difficulty { get; set; } = Difficulty.None;

    // Table
    public static int TableAngle { get; set; } = 180;
    public static float Height { get; set; } = 1f;
    public static float RadiusMin { get; set; } = 0.4f;
    public static float Depth { get; set; } = 0.4f;
    public static int LinesNumber { get; set; } = 2;
    public static int[] PotsPerLine { get; set; } = { 5, 5, 5 };

    // Game
    public static float DisappearTime { get; set; } = 5f;
    public static int TrapChance { get; set; } = 20;
    public static bool Vibrations { get; set; } = true;
    public static bool SeparatedHands { get; set; } = false;
    public static float LeftHandOffset { get; set; } = 0.5f;
    public static float RightHandOffset { get; set; } = 0.5f;
    public static bool TimeLimit { get; set; } = false;
    public static float TotalTime { get; set; } = 300f;

    // Menu and mallet
    public static bool SetByMenu { get; set; } = false;
    public static bool AdvancedSettingsToggled { get; set; } = false;
    public static float MalletStickLength { get; set; } = 1f;
    public static float MalletTilt { get; set; } = 0f;
    public static float MalletRotation { get; set; } = 0f;

    // Results
    public static Result ResultLeft { get; set; } = new Result();
    public static Result ResultRight { get; set; } = new Result();
    public static Result ResultAll { get; set; } = new Result();
    public static float ReactionTime { get; set; } = 0f;

    /// <summary>
    /// The pots on the lines in use, e.g. 10 for 2 lines of {5, 5, 5}.
    /// </summary>
    public static int SimultaneousObjects
    {
        get { return PotsPerLine.Take(LinesNumber).Sum(); }
    }

    /// <summary>
    /// Presets, each harder than the one before. Pot counts fit the default table (radius 0.4,
    /// depth 0.4, 10 cm spawners) at the preset's angle; lines not in use keep a count too.
    /// </summary>
    public static Dictionary<Difficulty, DifficultyParam> DifficultyBaseValues { get; } =
        new Dictionary<Difficulty, DifficultyParam>
        {
            // disappear time, trap chance, angle, lines, separated hands, hand offsets, pots
            { Difficulty.Peaceful, new DifficultyParam(6f, 0, 90, 1, false, new[] { 50, 50 }, new[] { 4, 6, 8 }) },
            { Difficulty.Light, new DifficultyParam(5f, 10, 120, 2, false, new[] { 50, 50 }, new[] { 6, 8, 10 }) },
            { Difficulty.Active, new DifficultyParam(4f, 20, 150, 2, false, new[] { 50, 50 }, new[] { 8, 12, 14 }) },
            { Difficulty.VeryActive, new DifficultyParam(3f, 30, 180, 3, true, new[] { 60, 60 }, new[] { 10, 14, 18 }) },
            { Difficulty.Sporty, new DifficultyParam(2f, 40, 180, 3, true, new[] { 60, 60 }, new[] { 12, 16, 20 }) }
        };

    /// <summary>
    /// Good hits over all counted targets (hits, misses and errors) as a fraction; NaN (0 / 0)
    /// when nothing was counted.
    /// </summary>
    public static float GetPractitionerScore(HitMethod hitMethod)
    {
        Result result = hitMethod switch
        {
            HitMethod.LeftHand => ResultLeft,
            HitMethod.RightHand => ResultRight,
            HitMethod.AnyHand => ResultAll,
            _ => throw new System.ArgumentOutOfRangeException(nameof(hitMethod))
        };
        return (float) result.HitNumber / (result.HitNumber + result.MissedNumber + result.ErrorNumber);
    }
}
