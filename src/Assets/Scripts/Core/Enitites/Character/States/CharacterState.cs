using Core.StateManagement;
using Library.Extensions;
using UnityEngine;

namespace Core.Enitites.Character_2
{
    public class CharacterState : IState
    {
        [SerializeField]
        protected CharacterBehaviour character;
        [SerializeField]
        protected Collider2D touchCollider;

        public const string STAND = "Stand";
        public const string SIT = "Sit";
        public const string SLEEP = "Sleep";
        public const string TRAMPOLINE = "Trampoline";

        /// <summary>
        /// Outside play mode, a state without its own collider gets a box copied from the main
        /// collider.
        /// </summary>
        public override void OnInit(IObject parent, bool isPlaying)
        {
            character = parent as CharacterBehaviour;
            if (!isPlaying && !touchCollider)
            {
                touchCollider = gameObject.AddComponent<BoxCollider2D>();
                touchCollider.CopyFrom(character.MainCollider);
            }
        }

        /// <summary>
        /// In play this state's shape drives the touch collider; outside play the main collider
        /// shows it so it can be edited.
        /// </summary>
        public override void OnEnter(IState prevState, bool isPlaying)
        {
            if (isPlaying)
            {
                character.TouchCollider.CopyFrom(touchCollider);
            }
            else
            {
                character.MainCollider.CopyFrom(touchCollider);
            }

            // Matches the GameObject name against the constants; Trampoline sets no trigger.
            switch (name)
            {
                case STAND:
                    character.animator.SetTrigger(Random.Range(0, 2) == 0 ? "idle" : "idle2");
                    break;
                case SIT:
                    character.animator.SetTrigger("sit");
                    break;
                case SLEEP:
                    // Requires currentBed to be set before entering Sleep.
                    character.animator.SetTrigger(character.currentBed.rightOriented ? "sleep-right" : "sleep-left");
                    break;
            }
        }

        public override void OnExit(IState nextState, bool isPlaying)
        {
            // Copies editor changes on the main collider back into this state's collider.
            if (!isPlaying)
            {
                touchCollider.CopyFrom(character.MainCollider);
            }
        }
    }
}
