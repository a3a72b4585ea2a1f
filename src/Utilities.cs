using System.Collections.Generic;
using UnityEngine;
using Valve.VR;

/// <summary>
/// Array, mesh, angle and haptic helpers shared by the scripts.
/// </summary>
public static class Utilities
{
    public static void Fill<T>(T[] array, T value)
    {
        for (int i = 0; i < array.Length; i++) array[i] = value;
    }

    /// <summary>
    /// Removes the vertices first..last (inclusive) with their normals and uvs, drops every
    /// triangle that used one of them and lowers the indices above last by the number removed.
    /// </summary>
    public static void DeleteVerticesRange(ref List<Vector3> vertices, ref List<Vector3> normals, ref List<Vector2> uvs,
        ref List<int> triangles, int first, int last)
    {
        int count = last - first + 1;
        vertices.RemoveRange(first, count);
        normals.RemoveRange(first, count);
        uvs.RemoveRange(first, count);

        List<int> kept = new List<int>();
        for (int t = 0; t + 2 < triangles.Count; t += 3)
        {
            bool removed = false;
            for (int k = t; k < t + 3; k++) removed |= triangles[k] >= first && triangles[k] <= last;
            if (removed) continue;
            for (int k = t; k < t + 3; k++) kept.Add(triangles[k] > last ? triangles[k] - count : triangles[k]);
        }
        triangles = kept;
    }

    /// <summary>
    /// The same angle in [0, 360), e.g. -90 gives 270 and 360 gives 0.
    /// </summary>
    public static float GetPositiveAngle(float degrees)
    {
        float angle = degrees % 360f;
        return angle < 0 ? (angle + 360f) % 360f : angle;
    }

    /// <summary>
    /// b - a in radians wrapped into [0, 2π), so a full ring counts as no span.
    /// </summary>
    public static float GetAngleDiffRad(float a, float b)
    {
        float ring = 2f * Mathf.PI;
        float diff = (b - a) % ring;
        return diff < 0 ? (diff + ring) % ring : diff;
    }

    /// <summary>
    /// Sends one pulse of the given length to that hand; a missing action sends nothing.
    /// </summary>
    public static void TriggerHapticPulse(SteamVR_Action_Vibration action, SteamVR_Input_Sources source, float microseconds)
    {
        action?.Execute(0, microseconds / 1000000f, 150f, 1f, source);
    }
}
