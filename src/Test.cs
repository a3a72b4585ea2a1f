/*
 * At Start, draws a million times from a RandomDrawer over four int choices and logs how often
 * each value came up, as a percentage. The display methods write to an optional Text and do
 * nothing when none is assigned.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Test : MonoBehaviour
{
    public Text Text;

    void Start()
    {
        var choices = new List<RandomChoice<int>> { new RandomChoice<int>(0, 10), new RandomChoice<int>(1, 25), new RandomChoice<int>(2, 30), new RandomChoice<int>(3,35) };
        var drawer = new RandomDrawer<int>(choices);

        var scoreDict = new Dictionary<int, int> { { 0, 0 }, { 1, 0 }, { 2, 0 },{3,0} };

        for (int i = 0; i < 1000000; i++)
        {
            var drawned = drawer.Draw();
            // Draw must return one of the four keys seeded above, or the indexer throws.
            scoreDict[drawned]++;
        }

        foreach(var keyVal in scoreDict)
        {
            // Dividing by 1000000f forces float division, so 250000 draws log as 25%.
            Debug.Log(keyVal.Key + " drawned " + (((keyVal.Value / 1000000f)) * 100) + "%");
        }

    }

    void Update()
    {
        
    }

    public void DisplayText(string text)
    {
        if (Text == null)
            return;

        Text.text = text;
    }

    public void DisplayTextAndFloat(float val)
    {
        if (Text == null)
            return;

        // The value follows the text already shown, e.g. "Speed" and 1.5 show "Speed, 1.5".
        Text.text += ", " + val;
    }
}
