/// <summary>
/// The difficulty presets. Peaceful to Sporty are the dropdown's indices 0 to 4; None is no preset.
/// </summary>
public enum Difficulty
{
    None = -1,
    Peaceful,
    Light,
    Active,
    VeryActive,
    Sporty
}
