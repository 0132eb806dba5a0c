using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
/// <summary>
/// Pool of maxCount star clones, respawned one at a time in turn at random positions.
/// </summary>
public class Stars : MonoBehaviour
{

    [SerializeField]
    GameObject star;
    [SerializeField]
    int maxCount;
    [SerializeField]
    Vector2 maxValues, minValues;
    struct StarsStruct
    {
        public GameObject GameObject;
        public Transform Transform;
        public SpriteRenderer SpriteRenderer;
        public StarsStruct(GameObject GameObject, Transform Transform, SpriteRenderer SpriteRenderer)
        {
            this.GameObject = GameObject;
            this.Transform = Transform;
            this.SpriteRenderer = SpriteRenderer;
        }
    }
    /// <summary>
    /// Start replaces this with an array of maxCount entries.
    /// </summary>
    StarsStruct[] stars = new StarsStruct[10];

    // Use this for initialization
    void Start()
    {
        var clones = new List<GameObject>();
        for (int i = 0; i < maxCount; i++)
        {
            var clone = Instantiate(star, Vector3.zero, Quaternion.identity);
            clones.Add(clone);
            // Clones start inactive and fully transparent; they show only after Update respawns
            // them and FadeInStars raises alpha.
            clone.SetActive(false);
            clone.transform.parent = transform;
        }
        stars = clones.Select(go => new StarsStruct(go, go.transform, go.GetComponent<SpriteRenderer>())).ToArray();
        foreach (var item in stars)
        {
            var color = item.SpriteRenderer.color;
            // Color is a struct, so a new value must be assigned back to the renderer.
            item.SpriteRenderer.color = new Color(color.r, color.g, color.b, 0);
        }
    }


    int indexCounter;
    float timeCounter;
    [SerializeField]
    float timeBetweenSpawn;
    // Update is called once per frame
    void Update()
    {
        // Frames that spawn add no time, so the real gap is one frame longer than
        // timeBetweenSpawn.
        if (timeCounter > timeBetweenSpawn)
        {
            var position = new Vector3(Random.Range(minValues.x, maxValues.x), Random.Range(minValues.y, maxValues.y), transform.position.z);
            // Turning the clone off and on re-runs its disable and enable handling, restarting it.
            stars[indexCounter].GameObject.SetActive(false);
            stars[indexCounter].Transform.position = position;
            stars[indexCounter].Transform.localScale = new Vector3(1,1,1);
            stars[indexCounter].GameObject.SetActive(true);
            
            indexCounter++;
            // maxCount must be at least 1; with 0 the array is empty and indexing throws.
            indexCounter = indexCounter % maxCount;
            timeCounter = 0;
        }
        else
        {
            timeCounter += Time.deltaTime;
        }
    }

    public void FadeInStars() { StartCoroutine(_FadeInStars()); }
    IEnumerator _FadeInStars()
    {
        yield return null;
        var alpha = 0f;
        // Alpha rises by deltaTime/2 per frame, so a full fade takes about 2 seconds.
        while (alpha <= 1)
        {
            foreach (var item in stars)
            {
                var color = item.SpriteRenderer.color;
                color = new Color(color.r, color.g, color.b, alpha);
                item.SpriteRenderer.color = color;
            }
            alpha += (Time.deltaTime / 2);
            yield return null;
        }
    }


    public void FadeOutStars() { StartCoroutine(_FadeOutStars()); }
    IEnumerator _FadeOutStars()
    {
        yield return null;
        var alpha = 1f;
        // The loop ends on the first negative value, so the last alpha written can be slightly
        // above 0.
        while (alpha >= 0)
        {
            foreach (var item in stars)
            {
                var color = item.SpriteRenderer.color;
                color = new Color(color.r, color.g, color.b, alpha);
                item.SpriteRenderer.color = color;
            }
            alpha -= (Time.deltaTime / 2);
            yield return null;
        }
    }

}
