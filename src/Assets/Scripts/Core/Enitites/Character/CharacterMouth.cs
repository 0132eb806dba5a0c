using System.Collections;
using UnityEngine;

namespace Core.Enitites.Character_2
{
    public class CharacterMouth : CharacterPart
    {
        [SerializeField]
        AudioClip eatingClip;
        [SerializeField]
        GameObject eatingAnimation;
        public override void Init()
        {
            id = 104;
            // A clip assigned in the inspector wins; "eating" is only the fallback.
            if (eatingClip == null)
            {
                eatingClip = iSystem.Audio.GetAudioClip("eating");
            }
            if (eatingAnimation)
            {
                eatingAnimation.SetActive(false);
            }
        }

        public override bool OnHandleInteractee(IObject interactee)
        {
            // Only this id is eaten. Sound and animation start before the item is handed to Trash.
            if (interactee.id == ID.HORLICKS_29)
            {
                StartCoroutine(EatAnimation());
                iSystem.Audio.PlayOneShot(eatingClip, 1f);
                iSystem.Trash.Dump(interactee);
                return true;
            }
            
            return false;
        }

        IEnumerator EatAnimation()
        {
            // Without an animation object only the sound plays.
            if (!eatingAnimation)
            {
                yield break;
            }
            eatingAnimation.SetActive(true);
            // The animation stays visible for one second.
            yield return new WaitForSeconds(1);
            eatingAnimation.SetActive(false);
        }

        public void OpenMouth(IObject obj)
        {

        }
    }
}
