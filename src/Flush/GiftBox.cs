using Core;
using Core.Enitites;

using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GiftBox : IOSimpleTap
{
    [SerializeField]
    public GameObject PoofAnim;
    
    public override void Init()
    {
        base.Init();
        // Same id and release filter values as IOFood.
        id = 3008;
        onReleaseFilter.AddInteractors(new int[] { 7, 3006, 22 });
    }

    /// <summary>
    /// On Tap on Gift Box remove Food from child and drop on table , etc
    /// </summary>
    public override bool OnTap(Vector2 worldPos, int pointerId)
    {
        Transform child;
        // Walks backwards because reparenting removes the child from this list; going forward
        // would skip the next child.
        for (int i = transform.childCount - 1; i >= 0; i--)
        {
            child = transform.GetChild(i);

            if (child.name.Equals("food"))
            {
                // Food is moved under Scene_03 so it outlives the box; an object of that name must
                // exist.
                child.transform.parent = GameObject.Find("Scene_03").transform;
                child.transform.position = new Vector3(child.transform.position.x, child.transform.position.y, -0.2f);
                StartCoroutine(DelayAnim(child));
            }
        }
        return true;
    }
    /// <summary>
    ///  Animation for food and destroying gift box
    /// </summary>
    /// <param name="t">Transform of instantiated child (Food) attached to Gift Box</param>
    IEnumerator DelayAnim(Transform t)
    {
        yield return new WaitForSeconds(0.5f);


        PoofAnim.GetComponent<Animator>().Play("anim0");
        // Coroutines on this object stop when it is destroyed, so the 0.1 s reveal must stay under
        // this 0.3 s delay.
        Destroy(gameObject, 0.3f);
        StartCoroutine(ShowObject(t));
    }
    IEnumerator ShowObject(Transform t)
    {
        yield return new WaitForSeconds(0.1f);
        t.gameObject.GetComponent<SpriteRenderer>().enabled = true;
        
    }

}
