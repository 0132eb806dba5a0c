using Core.Enitites.Character_2;
using Core.Enitites;
using Core.StateManagement;
using Library.Extensions;
using UnityEngine;

public class CharacterStateSleep : CharacterState
{
    Vector2 originalSize;
    Vector2 originalOffset;
    public override void OnInit(IObject parent, bool isPlaying)
    {
        base.OnInit(parent, isPlaying);
        // This state keeps the sleep box and copies it onto the character's collider on each
        // entry.
        touchCollider = GetComponent<BoxCollider2D>();
        ((BoxCollider2D)touchCollider).size = new Vector2(6.52f, 2.82f);
        touchCollider.offset = new Vector2(-0.66f, 1.22f);
    }
    public override void OnEnter(IState prevState, bool isPlaying)
    {
        base.OnEnter(prevState, isPlaying);
        // These are saved before the copy so that OnExit can restore them, though only size and
        // offset come back.
        originalSize = ((BoxCollider2D)character.TouchCollider).size;
        originalOffset = character.TouchCollider.offset;
        character.TouchCollider.CopyFrom(touchCollider);
    }
    public override void OnExit(IState nextState, bool isPlaying)
    {
        base.OnExit(nextState, isPlaying);
        ((BoxCollider2D)character.TouchCollider).size = originalSize;
        character.TouchCollider.offset = originalOffset;
    }
}
