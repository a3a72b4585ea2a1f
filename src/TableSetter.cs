using UnityEngine;

/// <summary>
/// Sets the scene's table from the test controls; offsets are in percent, as on the panels.
/// </summary>
public class TableSetter : MonoBehaviour
{
    [SerializeField]
    [Tooltip("The table to set (the scene's TableBehaviour when unset).")]
    private TableBehaviour _table;

    private TableBehaviour Table => _table != null ? _table : (_table = FindObjectsOfType<TableBehaviour>()[0]);

    public void SetTableAngle(float angle)
    {
        Table.Angle = angle;
    }

    public void SetDistanceFromTheTable(float distance)
    {
        Table.RadiusMin = distance;
    }

    public void SetTableDepth(float depth)
    {
        Table.Depth = depth;
    }

    public void SetTableHeight(float height)
    {
        Table.Height = height;
    }

    public void SetSeparatedHands(bool on)
    {
        Table.SeparatedHands = on;
    }

    public void SetOffsetLeftHand(float percent)
    {
        Table.LeftSpawnAnglePercentage = percent / 100;
    }

    public void SetOffsetRightHand(float percent)
    {
        Table.RightSpawnAnglePercentage = percent / 100;
    }

    public void SetLinesNumber(int lines)
    {
        Table.SpawnerLines = lines;
    }

    /// <summary>
    /// A count below 1 is rejected and changes nothing. Otherwise the line's count is set, the
    /// table regenerates, and the result tells whether that row holds it; a line not in use
    /// always accepts it.
    /// </summary>
    public bool SetPotNumberForLine(int line, int count)
    {
        if (count < 1) return false;

        // A copy, so an array shared with Variables is not changed behind its back.
        int[] pots = (int[])Table.PotsPerLine.Clone();
        pots[line] = count;
        Table.PotsPerLine = pots;
        return line >= Table.SpawnerLines || Table.SpawnerNumberRespect[line];
    }
}
