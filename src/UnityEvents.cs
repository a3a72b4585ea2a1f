/*
 * Concrete serializable UnityEvent subclasses for int, float and bool-array arguments, so they can
 * appear in the inspector.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class UnityEventInt : UnityEvent<int>
{
}

[System.Serializable]
public class UnityEventFloat : UnityEvent<float>
{ }

[System.Serializable]
public class UnityEventBoolArray : UnityEvent<bool[]>
{
}
