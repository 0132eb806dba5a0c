/*
 * The character sets up its parts and states in Init, then switches between state components by
 * GameObject name, calling the old state's OnExit and then the new one's OnEnter.
 */
using Core.StateManagement;
using UnityEngine;

namespace Core.Enitites.Character_2
{
    // The character: its parts (hands, mouth) and its states (Stand, Sit, Sleep).
    public class CharacterBehaviour : IObject
    {
        public Animator animator;
        public IOBed currentBed;
        IState[] states;
        IState currentState;

        public override void Init()
        {
            id = 100;
            // Lets the character be released onto thermocool, beds and boundaries; id 100 lies in
            // ID.IsCharacterAsset's 100 to 199 range.
            onReleaseFilter.AddInteractors(ID.THERMOCOOL_4, ID.IO_BED_9, ID.BOUNDARIES_26);
            if (!animator)
                animator = GetComponentInChildren<Animator>();
            foreach (var part in GetComponentsInChildren<CharacterPart>(true))
                part.ReInitialize(this);
            // Inactive state objects are included, so every state gets OnInit before the first
            // SetState.
            states = GetComponentsInChildren<IState>(true);
            foreach (var state in states)
                state.OnInit(this, Application.isPlaying);
            SetState(CharacterState.STAND);
        }

        /// <summary>
        /// A name matching no state leaves the current state as it is; naming the current state
        /// exits it and enters it again.
        /// </summary>
        public void SetState(string stateName)
        {
            foreach (var next in states)
            {
                if (next.name != stateName)
                    continue;
                if (currentState)
                    currentState.OnExit(next, Application.isPlaying);
                next.OnEnter(currentState, Application.isPlaying);
                currentState = next;
                return;
            }
        }
    }
}
