// Stand-in for UnityEngine.Animator: triggers enter the states the scene gave for them, at once or after a delay.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        // Not [Serializable], so Instantiate shares the table with the clone by reference.
        private class StateTable : Dictionary<string, List<(StateMachineBehaviour state, float delay)>>
        {
        }

        [SerializeField] private StateTable _states;
        [System.NonSerialized] private List<(float time, StateMachineBehaviour state)> _pending;

        // Scene hook: SetTrigger(trigger) enters state after delay seconds of game time; the states of the
        // trigger "" are the entry, entered when the animator is enabled.
        public void AddState(string trigger, StateMachineBehaviour state, float delay = 0)
        {
            _states ??= new StateTable();
            if (!_states.TryGetValue(trigger, out var list))
            {
                _states[trigger] = list = new List<(StateMachineBehaviour, float)>();
            }
            list.Add((state, delay));
        }

        public void SetTrigger(string name)
        {
            if (_states == null || !_states.TryGetValue(name, out var list))
            {
                return;
            }
            foreach ((StateMachineBehaviour state, float delay) in list.ToArray())
            {
                if (delay > 0)
                {
                    (_pending ??= new List<(float, StateMachineBehaviour)>()).Add((Time.time + delay, state));
                }
                else
                {
                    Enter(state);
                }
            }
        }

        private void OnEnable() => SetTrigger("");

        private void Update()
        {
            if (_pending == null)
            {
                return;
            }
            List<(float time, StateMachineBehaviour state)> due = _pending.FindAll(p => p.time <= Time.time);
            _pending.RemoveAll(p => p.time <= Time.time);
            foreach ((float time, StateMachineBehaviour state) in due)
            {
                Enter(state);
            }
        }

        private void Enter(StateMachineBehaviour state) => state.OnStateEnter(this, new AnimatorStateInfo(), 0);
    }

    public struct AnimatorStateInfo
    {
    }
}
