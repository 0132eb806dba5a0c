using UnityEngine;
using TMPro;

/// <summary>
/// Scrolls one TextMeshPro block of credits upward and wraps it round once it has fully left the
/// camera view.
/// </summary>
public class Credits : MonoBehaviour
{
    new Camera camera;
    public GameObject titlePrefab;
    TextMeshProUGUI TMP;
    Bounds bounds;
    float bottomLimit, topLimit;
    // Start is called before the first frame update
    void Start()
    {
        // addContent must run first: it sets TMP, which Update reads every frame.
        addContent();
        camera = Camera.main;
        // Camera centre plus half height is the top edge of the view, e.g. camera y 0 and size 5
        // give bottomLimit 5 and topLimit -5.
        bottomLimit = camera.transform.position.y + camera.orthographicSize;
        topLimit = camera.transform.position.y - camera.orthographicSize;
    }
    private void addContent(params Section[] sections)
    {
        
        Section section = new Section();
        section.AddTitle("Pretend Play Airport");
        section.BR();
        section.AddTitle("Sample Studio Ltd");
        section.AddName("Copyright 2019");
        section.BR();
        
        section.AddCategory("Info And Support");
        section.AddName("www.studio.example");
        section.AddName("support@studio.example");
        section.BR();

        section.AddCategory("Privacy Policy");
        section.Add("www.studio.example/privacypolicy.php");
        section.BR();

        section.AddCategory("Discliamer");
        section.Add("<size=70%>This software is provided without\r\nwarranty of any kind.\r\nDeveloper will not be liable to\r\nany damages or loss relating\r\nto your use of this software.\r\nPlease visit\r\nwww.studio.example\r\nfor more information<size=100%>");
        section.BR();
        section.BR();



        section.AddCategory("Project Lead");
        section.AddName("Alex Carter");
        section.AddName("Sam Rivera");
        section.AddName("Jordan Lee");
        section.BR();

        section.AddCategory("Game Design");
        section.AddName("Taylor Brooks");
        section.AddName("Alex Carter");
        section.BR();

        section.AddCategory("Core Programming");
        section.AddName("Morgan Hayes");
        section.AddName("Jordan Lee");
        section.BR();

        section.AddCategory("Game Programming");
        section.AddName("Jordan Lee");
        section.AddName("Casey Quinn");
        section.BR();

        section.AddCategory("Sound Integration");
        section.AddName("Riley Adams");
        section.BR();

        section.AddCategory("Game Art");
        section.AddName("Drew Parker");
        section.BR();

        section.AddCategory("Art Composition");
        section.AddName("Jordan Lee");
        section.AddName("Drew Parker");
        section.BR();

        section.AddCategory("Quality Assurance");
        section.AddName("Sam Rivera");
        section.AddName("Jordan Lee");
        section.AddName("Alex Carter");
        section.BR();

        section.AddCategory("Game Engine");
        section.AddName("Unity 2018");


        // Parented under this object with unit scale so that Move's Translate carries the text.
        var go = buildGameObject(section.ToString());
        go.transform.SetParent(transform);
        go.transform.localScale = Vector3.one;
    }

    private GameObject buildGameObject(string text)
    {
        var go = Instantiate(titlePrefab);
        var transform = go.GetComponent<RectTransform>();
        TMP = transform.GetComponent<TextMeshProUGUI>();
        TMP.text = text;
        return go;
    }
    private void Update()
    {
        // Auto-scrolls 0.01 units per frame, only while no touch and no left mouse button is held.
        if (Input.touchCount == 0 && !Input.GetMouseButton(0))
            Move(0.01f);

        bounds = TMP.bounds;
        // Text bounds are divided by 100 to get world units.
        var b = (bounds.min.y / 100) + transform.position.y;
        var t = (bounds.max.y / 100) + transform.position.y;


        // Text's lowest point is above the view, so it jumps down by its own height plus the view
        // height, e.g. height 1200 (12 units) and size 5 move it down 22.
        if (b > bottomLimit)
            Move(-bounds.size.y / 100 - 2 * camera.orthographicSize);

        // Mirror case: text has gone below the view and jumps up by the same amount.
        if (t < topLimit)
            Move(bounds.size.y / 100 + 2 * camera.orthographicSize);
    }


    /// <summary>
    /// Drag moves by dy in world units; the next Update still applies the wrap checks.
    /// </summary>
    public void OnDrag(float dy)
    {
        Move(dy);
    }

    void Move(float dy)
    {
        transform.Translate(0, dy, 0);
    }
}

/// <summary>
/// Builds one rich-text string; every method appends and returns this so calls can be chained.
/// </summary>
class Section
{
    string output = "";
    public Section AddTitle(string title) { output += "<b>" + title + "</b><br>"; return this; }
    /// <summary>
    /// Size goes back to 100% before the break so the names that follow are full size.
    /// </summary>
    public Section AddCategory(string category) { output += "<size=60%>"+category + "<size=100%><br>"; return this; }
    public Section AddName(string name) { output += name + "<br>"; return this; }
    public Section BR() { output += "<br>"; return this; }
    /// <summary>
    /// Appends without a line break; the caller adds BR itself.
    /// </summary>
    public Section Add(string custom) { output += custom; return this; }
    public override string ToString()
    {
        return output;
    }
}
