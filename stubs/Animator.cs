// Stand-in for Unity's Animator: a plain state player over a RuntimeAnimatorController that the host fills
// (states with a clip length, the state that follows the clip, and the StateMachineBehaviours on the state).
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length { get; internal set; }
    }

    public class StateMachineBehaviour : Object // a ScriptableObject in Unity
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    // Only the type: the game's behaviours take it and read nothing from it.
    public struct AnimatorStateInfo { }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip { get; internal set; }
    }

    // Unity keeps states in the controller asset; here the host fills them. The first state added is the default.
    public class RuntimeAnimatorController : Object
    {
        internal class State
        {
            public string name, next;
            public AnimationClip clip;
            public StateMachineBehaviour[] behaviours;
        }

        internal readonly List<State> states = new List<State>();

        public void AddState(string name, float length, string next = null, params StateMachineBehaviour[] behaviours)
        {
            states.Add(new State
            {
                name = name,
                next = next,
                clip = new AnimationClip { name = name, length = length },
                behaviours = behaviours,
            });
        }

        internal State Find(string name) => states.Find(s => s.name == name);
    }

    public class Animator : Behaviour
    {
        RuntimeAnimatorController controller;
        // Runtime state, not copied by Instantiate: a clone starts afresh, as in Unity.
        [System.NonSerialized] RuntimeAnimatorController.State current, pending;
        [System.NonSerialized] float stateTime;
        [System.NonSerialized] readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        [System.NonSerialized] readonly Dictionary<int, float> layerWeights = new Dictionary<int, float>();

        // Stand-in only: every trigger set, in order (nothing consumes them: the controller has no transitions).
        [System.NonSerialized] public readonly List<string> triggers = new List<string>();

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get => controller;
            set
            {
                controller = value;
                current = pending = null;
                if (isActiveAndEnabled) EnterDefault();
            }
        }

        public void Play(string stateName)
        {
            if (!isActiveAndEnabled || controller == null)
            {
                Debug.LogWarning("Animator is not playing an AnimatorController");
                return;
            }
            EnterDefault();
            var state = controller.Find(stateName);
            if (state == null)
            {
                Debug.LogWarning("Animator.GotoState: State could not be found");
                return;
            }
            pending = state; // taken up at the animator's next update, as in Unity
        }

        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            if (isActiveAndEnabled) EnterDefault();
            return current == null ? new AnimatorClipInfo[0] : new[] { new AnimatorClipInfo { clip = current.clip } };
        }

        /// <summary>
        /// Bools are only stored here and drive no transition, unlike parameters in Unity's
        /// controller.
        /// </summary>
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
        public void SetTrigger(string name) => triggers.Add(name);
        public void SetLayerWeight(int layerIndex, float weight) => layerWeights[layerIndex] = weight;
        public float GetLayerWeight(int layerIndex) =>
            layerWeights.TryGetValue(layerIndex, out var w) ? w : layerIndex == 0 ? 1 : 0;

        protected internal override void OnEngineUpdate() => Update(Time.deltaTime);

        public void Update(float deltaTime)
        {
            EnterDefault();
            if (current == null) return;
            if (pending != null && pending != current) GoTo(pending); // the playing state is not restarted, as in Unity
            pending = null;
            stateTime += deltaTime;
            if (current.next != null && stateTime >= current.clip.length)
            {
                var next = controller.Find(current.next);
                if (next != null) GoTo(next);
            }
        }

        // The animator starts in the controller's first state when it first runs.
        void EnterDefault()
        {
            if (current != null || controller == null || controller.states.Count == 0) return;
            Enter(controller.states[0]);
        }

        void GoTo(RuntimeAnimatorController.State state)
        {
            var old = current;
            foreach (var b in old.behaviours) b.OnStateExit(this, default, 0);
            Enter(state);
        }

        void Enter(RuntimeAnimatorController.State state)
        {
            current = state;
            stateTime = 0;
            foreach (var b in state.behaviours) b.OnStateEnter(this, default, 0);
        }
    }
}
