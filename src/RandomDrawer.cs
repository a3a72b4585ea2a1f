using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Represents choice in the <see cref="RandomDrawer{T}"/> class.
/// </summary>
/// <typeparam name="T">Type of data represented by the choice</typeparam>
public class RandomChoice<T>
{
    public T data;
    private int _chances;

    public int Chances
    {
        get => _chances;
        set
        {
            // Negative chances are clamped to 0, so such a choice can never be drawn.
            _chances = Mathf.Max(0, value);
        }
    }

    public RandomChoice(T data, int chances)
    {
        this.data = data;
        Chances = chances;
    }
}

/// <summary>
/// Automated mechanism for drawing choices with the given chance of drawing.
/// </summary>
/// <typeparam name="T">Type of data represented by the choice</typeparam>
public class RandomDrawer<T>
{
    /// <summary>
    /// A list of all possible choices with their drawing chances.
    /// </summary>
    public List<RandomChoice<T>> Choices = new List<RandomChoice<T>>();

    public RandomDrawer()
    {
    }

    public RandomDrawer(List<RandomChoice<T>> choices)
    {
        Choices = choices;
    }

    /// <summary>
    /// Draws a random choice taking into account the cances of the choices occuring.
    /// </summary>
    /// <returns>Drawn choice data</returns>
    public T Draw()
    {
        if (Choices.Count == 0)
        {
            throw new ArgumentException("Choices list must not be empty in order to draw a choice.");
        }

        // A single choice is returned whatever its chances, even 0.
        if (Choices.Count == 1)
        {
            return Choices[0].data;
        }

        // Running totals: chances 2, 0, 3 give 2, 2, 5, and a roll of 0-1 picks the first item,
        // 2-4 the third.
        List<int> chancesRanges = new List<int>();
        int chancesSum = 0;

        foreach (var item in Choices)
        {
            chancesSum += item.Chances;
            chancesRanges.Add(chancesSum);
        }

        // The integer Range excludes the upper bound, so the roll lies in 0..sum-1.
        int drawnValue = UnityEngine.Random.Range(0, chancesSum);
        int chosenIndex = 0;

        foreach (var item in chancesRanges)
        {
            if (drawnValue < item)
            {
                break;
            }

            chosenIndex++;
        }

        return Choices[chosenIndex].data;
    }
}
