using System.Linq;
using Core.Enitites;
using UnityEngine;
using Xunit;
using static PlayScene;

// The play scene (example/PlayScene.cs) with more entities, the pointer given through Input.
public class PlaySceneEntityTests : EngineTest
{
    // Presses at (x, y), drags to (tx, ty) and lets go there.
    static void Move(PlayScene s, float x, float y, float tx, float ty)
    {
        // Down, Drag and Up run in one go, with no frame stepped between them.
        s.Down(x, y);
        s.Drag(tx, ty);
        s.Up(tx, ty);
    }

    // The states the belt and the scanner play.
    static readonly string[] States = { "idle", "anim0", "anim1" };

    [Fact]
    public void LetGoAboveATableTheWallsRaycastSetsItOnTheTop()
    {
        var s = Build(r => Box(Add<IETableTop>("Table", r, 0.5f, -1, 0.5f), 2, 0.2f));
        var bag = s.Bags[1];
        Move(s, 0, -3.4f, 0.5f, 2);
        s.Wait(40);
        // The bag ends on the table's top; 0.49 puts it just nearer the camera than the table's z
        // of 0.5.
        Assert.Equal(-0.8f, bag.Bottom, 3);
        Assert.Equal(0.49f, bag.Position.z, 3);

        // Let go across the table's edge: the table itself lifts it onto its top.
        Move(s, -3, -3.4f, -0.2f, -0.3f);
        s.Wait(40);
        Assert.Equal(-0.8f, s.Bags[0].Bottom, 3);
    }

    [Fact]
    public void SideWallSetsOnItsSlopeNeverBelowLimit()
    {
        // A slope from (0, 0) down to (3, -3), limit -2.
        var s = Build(r =>
        {
            var w = Add<SideWall>("Slope", r, 1.5f, 0, 0.5f);
            w.width = 3;
            w.height = 10;
            w.p1 = Make("p1", r).transform;
            w.p2 = Make("p2", r, 3, -3).transform;
            w.limit = -2;
        });
        var bag = s.Bags[1];
        // The slope falls 1 for every 1 in x: let go at x 0.5, the bottom is -0.5. At x 2.5 the
        // slope would give -2.5, which is below the limit, so it stays at -2.
        Move(s, 0, -3.4f, 0.5f, 3);
        s.Wait(40);
        Assert.Equal(-0.5f, bag.Bottom, 3);
        Move(s, 0.5f, 0, 2.5f, 2.9f);
        s.Wait(40);
        Assert.Equal(-2, bag.Bottom, 3);
    }

    [Fact]
    public void BoundaryPushesOutOnTheSideItCameFromAndReleasesAgain()
    {
        IEBoundaries wall = null;
        var s = Build(r => Box(wall = Add<IEBoundaries>("Boundary", r, 1.5f, -4, 0.5f), 1, 6));
        var bag = s.Bags[1];
        // 1.2 is left of the wall's centre at 1.5, so the bag goes out on the left; 1.8 is right
        // of it, so it goes out on the right. Either way it ends 0.1 clear of the wall.
        Move(s, 0, -3.4f, 1.2f, -2.9f);
        s.Wait(40);
        Assert.Equal(wall.Left - 0.1f, bag.Right, 3);
        Assert.Equal(FloorY, bag.Bottom, 3);
        Move(s, 0.4f, -3.4f, 1.8f, -2.9f);
        s.Wait(40);
        Assert.Equal(wall.Right + 0.1f, bag.Left, 3);
        Assert.Equal(FloorY, bag.Bottom, 3);
    }

    [Fact]
    public void TVAndToiletInFrontStopItAtTheirBottom()
    {
        // Both stand above the floor; the toilet seats only characters.
        var s = Build(r =>
        {
            Box(Add<IOTV>("TV", r, 1.5f, -1, 0.5f), 2, 2);
            var toilet = Add<IOToilet>("Toilet", r, -1, -2.5f, 0.5f);
            Box(toilet, 1, 1);
            toilet.characterOnly = true;
        });
        var bag = s.Bags[1];
        Move(s, 0, -3.4f, 1.5f, 0.6f);
        s.Wait(40);
        Assert.Equal(-1, bag.Bottom, 3);
        Assert.Equal(-0.5f, bag.Position.z, 3);
        // The toilet seats only characters, so the bag stands at the toilet's bottom and takes no
        // parent.
        Move(s, 1.5f, -0.4f, -1, -1.4f);
        s.Wait(40);
        Assert.Equal(-2.5f, bag.Bottom, 3);
        Assert.Null(bag.Parent);
    }

    [Fact]
    public void ShelfClampsStacksAndRefusesBelowScannerPlays()
    {
        GiftBox gift = null;
        IOSmallTable table = null;
        IEScanner scanner = null;
        Animator scan = null;
        var s = Build(r =>
        {
            Box(gift = Add<GiftBox>("Gift", r, 1, FloorY, 0), 1, 1);
            Box(table = Add<IOSmallTable>("SmallTable", r, 2, FloorY, 0), 1, 1);
            Box(scanner = Add<IEScanner>("Scanner", r, 1.5f, -1, 0.5f), 2, 0.5f);
            scanner.scanningAnim = Make("Scan", r);
            scan = Anim(scanner.scanningAnim, States);
        });
        // Placed within x -5..-3 (half the shelf), each one nearer the camera than the last.
        s.Shelf.placementRange = 0.5f;
        Move(s, 1, -3.5f, -2.5f, 1.5f);
        Move(s, 2, -3.5f, -5.5f, 1.5f);
        s.Wait(30);
        Assert.Same(s.Shelf, gift.Parent);
        // -2.5 is clamped to the range's edge at -3, and -5.5 to -5.
        Assert.Equal(-3, gift.Position.x, 3);
        Assert.Equal(-5, table.Position.x, 3);
        Assert.Equal(ShelfY, table.Bottom, 3);
        // Each placement is 0.01 nearer than the one before: 0.39, then 0.38.
        Assert.Equal(0.39f, gift.Position.z, 3);
        Assert.Equal(0.38f, table.Position.z, 3);

        // Let go with its bottom below the shelf's: it falls to the floor.
        var bag = s.Bags[1];
        Move(s, 0, -3.4f, -2.5f, 0.5f);
        s.Wait(40);
        Assert.Null(bag.Parent);
        Assert.Equal(FloorY, bag.Bottom, 3);

        Move(s, -2.2f, -3.4f, 1.5f, -0.9f);
        s.Wait(30);
        Assert.Same(scanner, bag.Parent);
        Assert.Equal(-1, bag.Bottom, 3);
        // Setting something on the scanner starts its scan animation.
        Assert.True(Playing(scan, "anim0"));
    }

    [Fact]
    public void BeltCarriesItsItemsOffTheFarEndWhereTheyLand()
    {
        IOConveyorBelt belt = null;
        IOSimple crate = null;
        IOFood food = null;
        Mesh mesh = null;
        // A running belt over x -3..1 (top -0.5) with a crate on it; its texture is 4 wide.
        var s = Build(r =>
        {
            Box(belt = Add<IOConveyorBelt>("Belt", r, -1, -1, 0.5f), 4, 0.5f);
            belt.isOn = true;
            belt.contents = Make("Contents", belt.transform).transform;
            Box(crate = Add<IOSimple>("Crate", belt.contents, -2, -0.5f, 0.5f), 1, 1);
            Box(food = Add<IOFood>("Food", r, 2, FloorY, 0), 1, 1);
            belt.anim = Anim(Make("Arrow", r), States);
            belt.lightAnim = Anim(Make("Light", r), States);
            Anim(belt.gameObject, States);
            var m = Add<IEMovingConveyorBelt>("Moving", belt.transform, -1, -1, 0.5f);
            mesh = m.gameObject.AddComponent<MeshFilter>().mesh;
            m.topLeft = m.bottomLeft = Make("L", m.transform, -3, -1).transform;
            m.topRight = m.bottomRight = Make("R", m.transform, 1, -1).transform;
        });
        var beltAnim = belt.GetComponent<Animator>();
        Assert.Same(belt, crate.Parent);
        // While an item rides the belt its touch collider is off; it is on again once the item
        // lands.
        Assert.False(crate.TouchCollider.enabled);
        Assert.True(belt.anim.GetBool("on") && Playing(beltAnim, "anim1") && Playing(belt.lightAnim, "anim1"));

        Move(s, 2, -3.5f, -1, -0.3f);
        // The food joins the belt the moment it is let go, before any frame passes.
        Assert.Same(belt, food.Parent);
        float x = crate.Position.x, u = mesh.uv[0].x;
        s.Wait(20);
        // 20 frames of 0.02 s carry the crate 1 to the right. The texture is 4 wide, so the uv
        // moves by 1/4 = 0.25 the other way.
        Assert.Equal(x + 1, crate.Position.x, 3);
        Assert.Equal(u - 0.25f, mesh.uv[0].x, 3);
        Assert.Equal(-0.5f, food.Bottom, 3);

        // Past the far end they drop and land on the floor; the last one off stops the belt's animators.
        s.Wait(150);
        foreach (var item in new IObject[] { crate, food })
        {
            Assert.True(item.Left > belt.Right);
            Assert.Equal(FloorY, item.Bottom, 3);
            Assert.True(item.TouchCollider.enabled);
        }
        Assert.False(belt.anim.GetBool("on"));
        Assert.Contains("off", belt.anim.triggers);
        Assert.True(Playing(beltAnim, "anim0") && Playing(belt.lightAnim, "anim0"));
    }

    [Fact]
    public void SimpleObjectSoundsDumpAndBasket()
    {
        IOBasket basket = null;
        var s = Build(r =>
        {
            Box(basket = Add<IOBasket>("Basket", r, -1, -3.5f, 0.5f), 1, 1);
            Box(Add<IETableTop>("Table", r, 2.5f, 0, 0.5f), 2, 0.2f);
        });
        var bag = s.Bags[1];
        // Its pick sound as the scene sets it; the drop sound is the light one.
        Set(bag, "pickSound", "plate pick up");
        Move(s, 0, -3.4f, 0.5f, 2);
        s.Wait(40);
        // Both sounds play through the system's one AudioSource, in order.
        var played = s.System.GetComponent<AudioSource>().playedClips.Select(c => c.name);
        Assert.Equal(new[] { "plate pick up", "light object drop" }, played);

        // Dumped: out of sight for 5 s, then back where it started.
        Assert.True(s.System.Trash.Dump(bag));
        Assert.Equal(-104, bag.Position.y, 3);
        // At 0.02 s a frame, 249 frames end just short of 5 s, and two more pass it.
        s.Wait(249);
        Assert.Equal(-104, bag.Position.y, 3);
        s.Wait(2);
        Assert.Equal(new Vector3(0, FloorY, 0), bag.Position);

        // The basket goes on a table (its filter).
        Move(s, -1, -3.5f, 2.5f, 1.5f);
        s.Wait(40);
        Assert.Equal(0.2f, basket.Bottom, 3);

        // Not respawnable: destroyed; a character asset is refused.
        var other = s.Bags[0];
        other.respawnable = false;
        Assert.True(s.System.Trash.Dump(other));
        s.Wait(1);
        // The destroy lands with the next frame; after that the object compares equal to null,
        // Unity-style.
        Assert.True(other == null);
        bag.id = ID.HAND_101;
        Assert.False(s.System.Trash.Dump(bag));
    }

    [Fact]
    public void SceneSwitchSendsParcelsToTheTargetScene()
    {
        // Scene B (its own camera and a floor at -5) has been visited before and left.
        PluginScene.Build();
        var b = Root("B");
        var target = b.AddComponent<Core.Systems.InteractiveSystem>();
        Add<Camera>("Camera", b.transform, 0, 0, -10);
        Add<IEWall>("Floor", b.transform, 0, 20, 1);
        var spawn = Make("Spawn", b.transform, 2, 3).transform;
        // One frame active runs the scene's Awake and Start before it is left inactive.
        b.SetActive(true);
        Host.Step();
        b.SetActive(false);

        IOSceneSwitch door = null;
        var s = Build(r => door = Add<IOSceneSwitch>("Door", r, 2, 0, 0));
        door.targetScene = target;
        door.spawnPoint = spawn;
        var bag = s.Bags[1];
        door.SendParcel(bag);
        door.Switch();
        s.Wait(40);
        // The switch activates the target scene and deactivates the one it left.
        Assert.True(b.activeSelf && !s.System.gameObject.activeSelf);
        Assert.Same(b.transform, bag.transform.parent);
        Assert.Same(bag, target.GetIEntityByInstanceId(bag.GetInstanceID()));
        Assert.Equal(-5, bag.Bottom, 3);
        Assert.InRange(bag.Position.x, 0, 2);
        var e = Flurry.Flurry.Events.Single(v => v.name == "Switch Scene");
        Assert.Equal("B", e.parameters["Scene"]);
    }

    [Fact]
    public void DynamicLevelsLaysLevelsAcrossTheCameraWidth()
    {
        // Three levels: one slot of a third of the camera's width apart, their bottoms on the base line.
        var levels = new IObject[3];
        var s = Build(r =>
        {
            var d = Add<DynamicLevels>("Levels", r, 0, 0, 0);
            d.baseLine = new Vector3(0, 2, 0);
            for (int i = 0; i < 3; i++) Box(levels[i] = Add<IOSimple>("Level" + i, d.transform, 0, 0, 0), 1, 1);
            d.levels = levels;
        });
        // A third of the camera's visible width, 2 × orthographicSize × aspect. The levels sit at
        // -w, 0 and w.
        var w = 2 * Camera.main.orthographicSize * Camera.main.aspect / 3;
        for (int i = 0; i < 3; i++)
        {
            Assert.Equal((i - 1) * w, levels[i].Position.x, 3);
            Assert.Equal(2, levels[i].Bottom, 3);
        }
    }
}
