// Stand-in for Unity's engine, not Unity's code: an Animator with bool parameters and states that run StateMachineBehaviours.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Empty here; Unity's carries the state's hash, length and normalized time.
    /// </summary>
    public struct AnimatorStateInfo
    {
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }

    public class Animator : Component
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        private readonly List<State> states = new List<State>();
        private State current;
        private float timeInState;

        public void SetBool(string name, bool value) => bools[name] = value;

        /// <summary>
        /// A parameter never set reads false; Unity also gives false for a missing parameter but
        /// logs a warning.
        /// </summary>
        public bool GetBool(string name) => bools.GetValueOrDefault(name);

        // The host's, as the Animator Controller asset: a state entered while its same-named bool is true, left after its length.
        public void AddState(string name, float length, params StateMachineBehaviour[] behaviours)
        {
            states.Add(new State(name, length, behaviours));
        }

        public void Update(float deltaTime)
        {
            if (current == null)
            {
                current = states.Find(state => GetBool(state.Name));
                timeInState = 0;
                Call(behaviour => behaviour.OnStateEnter);
                return;
            }
            Call(behaviour => behaviour.OnStateUpdate);
            timeInState += deltaTime;
            if (timeInState >= current.Length)
            {
                Call(behaviour => behaviour.OnStateExit);
                current = null;
            }
        }

        private void Call(System.Func<StateMachineBehaviour, System.Action<Animator, AnimatorStateInfo, int>> callback)
        {
            foreach (StateMachineBehaviour behaviour in current?.Behaviours ?? new StateMachineBehaviour[0])
            {
                callback(behaviour)(this, new AnimatorStateInfo(), 0);
            }
        }

        private record State(string Name, float Length, StateMachineBehaviour[] Behaviours);
    }
}
