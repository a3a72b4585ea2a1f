/*
 * At Start, picks one random colour between two endpoints and gives each listed object a new
 * material copy carrying that colour.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tween color between the given color in the random order.
/// </summary>
public class RandomTweenColor : MonoBehaviour
{
    [SerializeField]
    [Tooltip("Color 1 (will be interpolated with color 2)")]
    private Color _color1 = Color.black;
    [SerializeField]
    [Tooltip("Color 2 (will be interpolated with color 1)")]
    private Color _color2 = Color.white;
    [SerializeField]
    [Tooltip("GameObject with MeshRenderer and a single material.")]
    private List<GameObject> _gameObjectsWithMaterial = new List<GameObject>();

    private void Start()
    {
        // A single random t is drawn for all objects, so every object gets the same colour; t =
        // 0.25 lies a quarter of the way toward _color2.
        Color color = Color.Lerp(_color1, _color2, Random.Range(0.0f, 1.0f));

        foreach (var go in _gameObjectsWithMaterial)
        {
            MeshRenderer mr = go.GetComponent<MeshRenderer>();
            Material m = new Material(mr.material);
            m.color = color;
            // The old material is destroyed once it has been copied, before the copy is assigned.
            Destroy(mr.material);
            mr.material = m;
        }
    }
}
