/*
 * Cycles through a list of objects, keeping only one active and showing its name in a UI text.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraSwitch : MonoBehaviour
{
    public GameObject[] objects;         
    public Text text;                    

    private int m_CurrentActiveObject;   


    void OnEnable()
    {
        // Shows the name at the current index, which starts at 0.
        text.text = objects[m_CurrentActiveObject].name;
    }


    public void NextCamera()
    {
        // Wraps back to 0 after the last entry.
        int nextactiveObject = m_CurrentActiveObject + 1 >= objects.Length ? 0 : m_CurrentActiveObject + 1;

        for (int i = 0; i < objects.Length; i++)
        {
            objects[i].SetActive(i == nextactiveObject);
        }

        m_CurrentActiveObject = nextactiveObject;
        text.text = objects[m_CurrentActiveObject].name;
    }
}
