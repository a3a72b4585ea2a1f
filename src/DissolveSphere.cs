/*
 * Oscillates the renderer's _DissolveAmount between 0 and 1 by mapping the sine of elapsed time.
 */
using UnityEngine;

public class DissolveSphere : MonoBehaviour
{
    private Material mat;

    void Start()
    {
        mat = GetComponent<Renderer>().material;
    }

    void Update()
    {
        mat.SetFloat("_DissolveAmount", Mathf.Sin(Time.time) / 2 + 0.5f);
    }
}
