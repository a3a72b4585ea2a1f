/*
 * Edit-mode component whose Awake and Update are both empty.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CheckForStandardAssets : MonoBehaviour
{
    void Awake()
    {
    }

    void Update()
    {
    }
}
