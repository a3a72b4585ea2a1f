using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Valve.VR;

/// <summary>
/// A scripted player for the engine's part: it moves a controller so that its mallet head lands on every
/// other target some time after it appears, hits the first trap, and lets the other targets vanish.
/// </summary>
public class Player
{
    public float ReactionTime = 0.6f;

    readonly HashSet<GameObject> _seen = new HashSet<GameObject>();
    int _targets;
    bool _trapHit;
    GameObject _target;
    Transform _hand;
    Vector3 _rest;
    float _hitAt;

    /// <summary>Called between frames.</summary>
    public void Act()
    {
        if (_hand != null)
        {
            _hand.position = _rest;
            _hand = null;
            _target = null;
        }
        if (_target == null)
        {
            foreach (GameObject target in GameObject.FindGameObjectsWithTag("Mushroom").Concat(GameObject.FindGameObjectsWithTag("Flower"))
                .OrderBy(target => target.GetInstanceID()))
            {
                if (!_seen.Add(target))
                {
                    continue;
                }
                bool trap = target.CompareTag("Flower");
                if (_target == null && (trap ? !_trapHit : _targets++ % 2 == 0))
                {
                    _trapHit |= trap;
                    _target = target;
                    _hitAt = Time.time + ReactionTime;
                }
            }
        }
        if (_target != null && Time.time >= _hitAt)
        {
            if (_target == null || !_target.activeInHierarchy)
            {
                _target = null;
                return;
            }
            string controller = _target.name.StartsWith("LeftHand") ? "LeftController" : "RightController";
            _hand = SceneKit.Objects[controller].transform;
            _rest = _hand.position;
            Mallet head = _hand.GetComponentInChildren<Mallet>();
            _hand.position += _target.transform.position - head.transform.position;
        }
    }
}
