using UnityEngine;

/// <summary>
/// Base of a component the scene has one of: Instance is set when it wakes.
/// </summary>
public abstract class Singleton<T> : MonoBehaviour where T : Singleton<T>
{
    public static T Instance { get; private set; }

    protected virtual void Awake()
    {
        Instance = (T) this;
    }
}
