/// <summary>
/// The settings a difficulty preset applies. Hand offsets are in percent (left, right); pot
/// counts are one for each of the three lines.
/// </summary>
public class DifficultyParam
{
    public float DisappearTime;
    public int TrapChance;
    public int Angle;
    public int LinesNumber;
    public bool SeparatedHandsMode;
    public int[] HandsOffsets;
    public int[] PotsPerLine;

    public DifficultyParam(float disappearTime, int trapChance, int angle, int linesNumber,
        bool separatedHandsMode, int[] handsOffsets, int[] potsPerLine)
    {
        DisappearTime = disappearTime;
        TrapChance = trapChance;
        Angle = angle;
        LinesNumber = linesNumber;
        SeparatedHandsMode = separatedHandsMode;
        HandsOffsets = handsOffsets;
        PotsPerLine = potsPerLine;
    }
}
