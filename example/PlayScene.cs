using System;
using System.Globalization;
using System.IO;
using Core.Enitites;
using Core.Systems;
using TMPro;
using UnityEngine;

// The play scene as a scene holds it: a camera, an InteractiveSystem with a floor, a shelf, a weigh machine
// and two bags; the pointer is given through Input in world coordinates. Shared by the example and the tests.
public class PlayScene
{
    public InteractiveSystem System;
    public IEWall Floor;
    public IEShelf Shelf;
    public IEWeighMachine WeighMachine;
    public TextMeshProUGUI WeighText;
    public IOSimple[] Bags;

    public const float FloorY = -4, ShelfY = 1, WeighY = -2;

    // Builds the scene under an inactive root (fill adds more to it), activates it and steps its first frame.
    public static PlayScene Build(Action<Transform> fill = null)
    {
        var scene = new PlayScene();
        var root = new GameObject("PlayScene");
        root.SetActive(false);
        scene.System = root.AddComponent<InteractiveSystem>();

        var camera = Add<Camera>("Main Camera", root.transform, 0, 0, -10);
        camera.orthographicSize = 5;

        // The wall's box ends at the floor line: its bottom is the floor.
        scene.Floor = Add<IEWall>("Floor", root.transform, 0, FloorY + 25, 1);
        // With its centre at FloorY + 25 = 21, a height of 50 puts the bottom at 21 - 25 = -4.
        scene.Floor.width = scene.Floor.height = 50;
        scene.Floor.depth = 1;

        scene.Shelf = Add<IEShelf>("Shelf", root.transform, -4, ShelfY, 0.5f);
        Box(scene.Shelf, 4, 2);
        scene.Shelf.localZ = -0.1f;

        scene.WeighMachine = Add<IEWeighMachine>("WeighMachine", root.transform, 4, WeighY, 0.5f);
        Box(scene.WeighMachine, 2, 2);
        scene.WeighMachine.localZ = -0.1f;
        scene.WeighText = Add<TextMeshProUGUI>("WeighText", scene.WeighMachine.transform, 4, WeighY - 0.5f, 0.4f);
        scene.WeighMachine.weighingText = scene.WeighText;

        scene.Bags = new[] { Bag("Bag1", root.transform, -3), Bag("Bag2", root.transform, 0) };
        fill?.Invoke(root.transform);

        root.SetActive(true);
        // One step runs the first frame before any pointer input arrives.
        Host.Step();
        return scene;
    }

    public static T Add<T>(string name, Transform parent, float x, float y, float z) where T : Component
        => Add(name, parent, x, y, z).AddComponent<T>();

    public static GameObject Add(string name, Transform parent, float x, float y, float z)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        // The position is set after parenting, so x, y and z are world coordinates even under a
        // parent, as for WeighText.
        go.transform.position = new Vector3(x, y, z);
        return go;
    }

    // A box collider standing on the object's origin.
    public static void Box(IEntity entity, float width, float height)
    {
        entity.MainCollider.size = new Vector2(width, height);
        // The offset lifts the box by half its height, so a bag 1.2 high spans 0 to 1.2 above its
        // origin.
        entity.MainCollider.offset = new Vector2(0, height / 2);
    }

    static IOSimple Bag(string name, Transform parent, float x)
    {
        // The origin sits on FloorY, so the bag's box rests on the floor line.
        var bag = Add<IOSimple>(name, parent, x, FloorY, 0);
        Box(bag, 1, 1.2f);
        return bag;
    }

    // Presses, drags or releases the pointer at a world point and steps one frame.
    public void Down(float x, float y) => Pointer(x, y, true);
    /// <summary>
    /// This is the same as Down: a drag is a pointer move with the button still held.
    /// </summary>
    public void Drag(float x, float y) => Pointer(x, y, true);
    public void Up(float x, float y) => Pointer(x, y, false);
    public void Wait(int frames) => Host.Step(frames);

    static void Pointer(float x, float y, bool pressed)
    {
        Input.SetMouse(Camera.main.WorldToScreenPoint(new Vector3(x, y, 0)), pressed);
        Host.Step();
    }

    // Reads "down X Y", "drag X Y", "up X Y" and "wait N" lines; after each prints the bags and the scale's text.
    public static void Run(TextReader input, TextWriter output)
    {
        var scene = Build();
        var inv = CultureInfo.InvariantCulture;
        string line;
        while ((line = input.ReadLine()) != null)
        {
            // A null separator splits on any whitespace, and blank or space-only lines are
            // skipped.
            var words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            // These are parsed inside the try, so a missing word or a bad number prints "bad"
            // instead of throwing.
            float X() => float.Parse(words[1], inv);
            float Y() => float.Parse(words[2], inv);
            try
            {
                switch (words[0])
                {
                    case "down": scene.Down(X(), Y()); break;
                    case "drag": scene.Drag(X(), Y()); break;
                    case "up": scene.Up(X(), Y()); break;
                    case "wait": scene.Wait(int.Parse(words[1], inv)); break;
                    // continue moves to the next line, so unknown and bad lines print no state.
                    default: output.WriteLine("unknown: " + line); continue;
                }
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
            {
                output.WriteLine("bad: " + line);
                continue;
            }
            output.WriteLine(line);
            foreach (var bag in scene.Bags)
            {
                var p = bag.Position;
                // The invariant culture keeps the decimal point the same whatever the machine's
                // locale.
                output.WriteLine(string.Format(inv, "  {0} ({1:F2}, {2:F2}, {3:F2})", bag.name, p.x, p.y, p.z));
            }
            output.WriteLine("  scale: " + scene.WeighText.text);
        }
    }
}
