using System.Linq;
using Core;
using Core.Enitites;
using Core.Enitites.Character_2;
using PretendPlay.Airport2;
using PretendPlay.MonsterHouse;
using PrincessCastle.Entity;
using PrincessCastle.Object;
using UnityEngine;
using Xunit;

// Tap objects, the kitchen, the princess tools and the character in the play scene, driven through Input.
public class TapKitchenCharacterTests : EngineTest
{
    const float Y = PlayScene.FloorY + 0.5f; // a unit box on the floor
    PlayScene s;
    readonly GameObject r;

    public TapKitchenCharacterTests() => r = Root(); // after the reset

    /// <summary>
    /// The builder passes its parent transform. The root joins it and is only then activated, so
    /// its components start inside the scene.
    /// </summary>
    void Build() => s = PlayScene.Build(t => { r.transform.SetParent(t); r.SetActive(true); });

    T Add<T>(float x, float y, float z = 0, Component p = null, string name = "") where T : Component =>
        PlayScene.Add<T>(name, p ? p.transform : r.transform, x, y, z);

    // Active, outside the scene.
    static T Prefab<T>() where T : Component => PlayScene.Add<T>("", null, 50, 50, 0);

    bool Played(string clip) => s.System.GetComponent<AudioSource>().playedClips.Any(c => c.name == clip);

    /// <summary>
    /// Two state children, the first shown and the second hidden, for objects that switch between
    /// them.
    /// </summary>
    static GameObject[] States(Component c)
    {
        var a = new[] { Make("S0", c.transform), Make("S1", c.transform) };
        a[1].SetActive(false);
        return a;
    }

    void Tap(Component c)
    {
        var p = c.transform.position;
        s.Down(p.x, p.y);
        s.Up(p.x, p.y);
    }

    /// <summary>
    /// dx moves the press point off the object's centre. The 30 frames let the dropped object
    /// settle.
    /// </summary>
    void Move(Component c, Component to, float dx = 0)
    {
        Vector2 p = c.transform.position, q = to.transform.position;
        s.Down(p.x + dx, p.y);
        s.Drag(q.x, q.y);
        s.Up(q.x, q.y);
        s.Wait(30);
    }

    [Fact]
    public void TapObjectsRevealPrintSwitchAndIgnoreTapsWhileAnimating()
    {
        Make("Scene_03", r.transform);
        var gift = Add<GiftBox>(-5, Y);
        var food = Add<SpriteRenderer>(-5, Y, 0, gift, "food");
        food.enabled = false;
        gift.PoofAnim = Make("Poof", r.transform);
        var poof = Anim(gift.PoofAnim, "idle", "anim0");
        var machine = Add<TicketMachine>(2, 2);
        machine.delay = 1;
        machine.ticket = Prefab<IOSimple>().gameObject;
        var remote = Add<IOTVRemote>(-1.5f, Y);
        var tv = Add<IOTV>(0, 2);
        tv.states = States(tv);
        Set(remote, "tv", tv);
        var steamSw = Add<IOSwitchingFire_Princess>(4, 2);
        steamSw.onlySteam = true;
        steamSw.steam = Make("Steam", r.transform);
        var fireSw = Add<IOSwitchingFire_Princess>(6, 2);
        var burner = Add<IEBurnerShelf_Princess>(7, Y, 0.5f);
        fireSw.forSteamEffect = new[] { burner };
        var vessel = Add<IOBurnerVessel_Princess>(5.5f, Y);
        vessel.steam = Make("Steam", vessel.transform);
        var sw = Add<IODayNightSwitch>(-3, 4);
        var swAnim = Anim(sw.gameObject, "Idle");
        swAnim.runtimeAnimatorController.AddState("anim1", 0.5f, "Idle", new DayNightSwitchBehaviour());
        foreach (var t in new IOSimpleTap[] { machine, tv, steamSw, fireSw, sw }) t.isStatic = true;
        steamSw.states = States(steamSw);
        fireSw.states = States(fireSw);
        Build();

        Tap(gift);
        // Right after the tap the food is moved under the Scene_03 object. It is shown only once
        // the poof plays, and the gift is then destroyed.
        Assert.Equal("Scene_03", food.transform.parent.name);
        s.Wait(30);
        Assert.True(food.enabled && Playing(poof, "anim0"));
        s.Wait(15);
        Assert.True(gift == null);

        Tap(machine);
        // The machine ignores taps while printing. Its touch collider comes back once the ticket
        // is out.
        Assert.False(machine.TouchCollider.enabled);
        s.Wait(50);
        var ticket = machine.transform.Find("ticket").GetComponent<IObject>();
        // The ticket sits at the machine's position plus its x, y, z offset, and is registered
        // with the system.
        Assert.Equal(machine.Position + new Vector3(machine.x, machine.y, machine.z), ticket.Position);
        Assert.Same(ticket, s.System.GetIEntityByInstanceId(ticket.GetInstanceID()));
        Assert.True(machine.TouchCollider.enabled);

        Tap(remote);
        Assert.True(tv.states[1].activeSelf);

        // With the vessel on the burner, one tap of each switch shows no steam. A second tap of
        // each shows both.
        Move(vessel, burner);
        Tap(steamSw);
        Tap(fireSw);
        Assert.False(steamSw.steam.activeSelf || vessel.steam.activeSelf);
        Tap(steamSw);
        Tap(fireSw);
        Assert.True(steamSw.steam.activeSelf && vessel.steam.activeSelf);

        Tap(sw);
        // The first tap starts anim1 and blocks taps, so the tap during it leaves the state at 1.
        // Once the animation ends, the next tap moves it to 2.
        Assert.True(Playing(swAnim, "anim1") && !sw.CanTap);
        Tap(sw);
        Assert.Equal(1, sw.CurrentState);
        s.Wait(25);
        Assert.True(sw.CanTap);
        Tap(sw);
        Assert.Equal(2, sw.CurrentState);
    }

    IOOven Oven()
    {
        var oven = Add<IOOven>(2, 2, 0.5f);
        oven.isStatic = true;
        oven.states = States(oven);
        oven.stillObject = Make("Still", oven.transform);
        oven.animObject = Make("Fry", oven.transform);
        var fry = Anim(oven.animObject).runtimeAnimatorController;
        fry.AddState("Idle", 5); // the food is done after the frying clip's 1 s, not the idle clip's
        fry.AddState("Fryingmachine", 1);
        oven.platePrefab = Prefab<IOPlateSimple>().gameObject;
        return oven;
    }

    [Fact]
    public void OvenServesCookedFoodOnAPlateMugHolderHoldsOne()
    {
        var oven = Oven();
        var food = Add<IOEatableAdvanced>(-1.5f, Y);
        var machine = Add<IORotatingFiller>(6, 2, 0.5f);
        machine.isStatic = true;
        machine.liquidColor = Color.red;
        var holder = Add<IEMugHolder>(6, 2, 0.4f, machine);
        holder.holdPoint = new Vector3(0, 0.5f, -0.1f);
        var mugs = new[] { -1.5f, 1 }.Select(x => Add<IOGlass>(x, Y)).ToArray();
        foreach (var m in mugs)
        {
            m.liquid = Add<SpriteRenderer>(0, 0, 0, m);
            m.gameObject.AddComponent<RestPoint>().restPoint = new Vector3(0, -0.5f);
        }
        Build();

        Tap(oven);
        Assert.True(oven.states[1].activeSelf);
        Move(food, oven);
        Assert.True(oven.states[0].activeSelf && oven.animObject.activeSelf);
        // While frying, the oven cannot be tapped and the food is not yet prepared.
        Assert.False(oven.TouchCollider.enabled || food.Prepared);
        s.Wait(30);
        Assert.True(food.Prepared);
        // Cooked food comes out on a plate made from platePrefab, placed on the oven.
        var plate = (IOPlateSimple)food.Parent;
        Assert.Same(oven, plate.Parent);
        Assert.True(oven.states[1].activeSelf && oven.TouchCollider.enabled);

        s.System.Trash.Dump(plate);
        s.Wait(1);
        // The dumped plate is gone one frame later.
        Assert.True(plate == null);

        Move(mugs[0], holder);
        Move(mugs[1], holder);
        // The holder takes one mug; the second is refused and left without a parent.
        Assert.Same(holder, mugs[0].Parent);
        // holdPoint (0, 0.5, -0.1) minus the mug's rest point (0, -0.5) gives the local position
        // (0, 1, -0.1).
        Assert.True(new Vector3(0, 1, -0.1f) == mugs[0].LocalPosition);
        Assert.Null(mugs[1].Parent);
        holder.FillGlass();
        Assert.Equal(Color.red, mugs[0].liquid.color);
        holder.EnableColliders(false);
        Assert.False(holder.MainCollider.enabled || mugs[0].TouchCollider.enabled);
    }

    [Fact]
    public void PlatesHoldOneOrManyAndGiveRawFoodToTheOven()
    {
        var oven = Oven();
        var plate = Add<IOPlateSimple>(-6, Y, 0.5f);
        // The plain plate takes one food even though it is widened to 2 × 1. The plate with
        // multiples takes both.
        plate.MainCollider.size = new Vector2(2, 1);
        var big = Add<IOPlateSimple>(2, Y, 0.5f);
        big.multiples = true;
        var foods = new[] { -1.5f, 1, 3.5f, 5 }.Select(x => Add<IOEatableAdvanced>(x, Y)).ToArray();
        Build();

        Move(foods[0], plate);
        Move(foods[1], plate);
        Move(foods[2], big);
        Move(foods[3], big);
        Assert.Same(plate, foods[0].Parent);
        Assert.Null(foods[1].Parent);
        Assert.True(foods[2].Parent == big && foods[3].Parent == big);

        var start = big.Position;
        s.System.Trash.Dump(big);
        s.Wait(1);
        // A dumped plate with multiples is not destroyed. It moves away and is back at its start x
        // and y after 260 frames.
        Assert.NotEqual(start, big.Position);
        s.Wait(260);
        Assert.True((Vector2)start == (Vector2)big.Position);

        Tap(oven);
        // The plate is grabbed 0.8 right of its centre. In the open oven it is destroyed and its
        // raw food goes in, then comes out on a new plate.
        Move(plate, oven, 0.8f);
        Assert.True(plate == null);
        Assert.Same(oven, foods[0].Parent);
        s.Wait(60);
        Assert.IsType<IOPlateSimple>(foods[0].Parent);
    }

    [Fact]
    public void PrincessToolsCutRollPourSpawnAndMoveTheirWay()
    {
        var knife = Add<IOKnife_Princess>(-7, Y, -1);
        var blade = Add<SpriteRenderer>(-7, Y, -1, knife);
        blade.sortingOrder = 3;
        var item = Add<IOEatableItem>(-5, Y);
        item.cutPieces = States(item);
        var roller = Add<IORoller_Princess>(-1.5f, Y, -1);
        var dough = Add<IODough_Princess>(-1.5f, 4);
        dough.rolledLooks = States(dough);
        var pot = Add<IOTeaPot_Princess>(7, 2, -1);
        pot.renderer = Add<SpriteRenderer>(7, 2, -1, pot);
        pot.scanCollider = Add<BoxCollider2D>(7, 2, -1, pot);
        pot.toRotation = Quaternion.Euler(0, 0, 45);
        pot.liquidColor = Color.red;
        var stand = Add<IECupStand_Princess>(5, Y, 0.5f);
        var cups = new[] { 1f, 3 }.Select(x => Add<IORotatingObj_Princess>(x, Y)).ToArray();
        foreach (var c in cups) (c.filler = Add<SpriteRenderer>(0, 0, 0, c)).color = Color.clear;
        var spawner = Add<IOSpawnObject_Princess>(-7, 2, 0, null, "Cake");
        spawner.iObj = Prefab<IOFoodObject_Princess>().gameObject;
        spawner.iObj.AddComponent<SpriteRenderer>();
        var trolley = Add<IOTrolly_Princess>(1, 4);
        trolley.leftSide = Make("Left", r.transform, 0);
        trolley.RightSide = Make("Right", r.transform, 2);
        var shower = Add<IOShower_Princess>(4, 2, -1);
        shower.linePrefab = Prefab<LineRenderer>().gameObject;
        for (int i = 0; i < 7; i++) shower.points.Add(Make("P", r.transform, 4, 2 - i * 0.5f).transform);
        Build();

        s.Down(-7, Y);
        // Picking up the knife drops the blade's sorting order from 3 to 0.
        Assert.Equal(0, blade.sortingOrder);
        s.Drag(-5, Y);
        s.Wait(10);
        // The item shows its cut pieces one after another while the knife stays on it, and the
        // chop clip plays.
        Assert.True(item.cutPieces[0].activeSelf);
        s.Wait(20);
        Assert.True(item.cutPieces[1].activeSelf);
        Assert.True(Played("knife chop"));
        s.Up(-5, Y);

        s.Down(-1.5f, Y);
        s.Drag(-1.5f, 4);
        s.Wait(5);
        Assert.True(dough.rolledLooks[0].activeSelf);
        s.Wait(1);
        Assert.True(dough.rolledLooks[1].activeSelf);
        s.Up(-1.5f, 4);

        Move(cups[1], stand);
        s.Down(7, 2);
        s.Drag(5, Y);
        s.Wait(30);
        // The cup on the stand is not filled. Tipping the pot over the free cup turns the pot to
        // toRotation and fills that cup red.
        Assert.Equal(Color.clear, cups[1].filler.color);
        s.Drag(1, Y);
        s.Wait(1);
        Assert.True(pot.renderer.transform.rotation == pot.toRotation);
        s.Wait(30);
        Assert.Equal(Color.red, cups[0].filler.color);
        s.Up(1, Y);

        s.Down(-7, 2);
        s.Drag(-6, 3);
        // Dragging from the spawner makes exactly one copy of iObj. The copy follows the pointer
        // and its sprite is named like the spawner object.
        var copy = s.System.GetComponentsInChildren<IOFoodObject_Princess>().Single();
        Assert.Equal("Cake", copy.GetComponent<SpriteRenderer>().sprite.name);
        Assert.True(Vector2.Distance(new Vector2(-6, 3), copy.Position) < 0.1f);
        s.Up(-6, 3);

        s.Down(1, 4);
        s.Drag(5, 1);
        s.Up(5, 1);
        // Dragged to (5, 1), the trolley stops at x 2, where RightSide is, and keeps y 4.
        Assert.True(new Vector3(2, 4) == trolley.Position);

        s.Down(4, 2);
        // The shower turns to -90° while held and back to identity on release.
        Assert.True(Quaternion.Euler(0, 0, -90) == shower.transform.rotation);
        s.Drag(6, 2);
        var line = shower.lineObject.GetComponent<LineRenderer>();
        Assert.Contains(Enumerable.Range(0, line.positionCount).Select(line.GetPosition), p => p == new Vector3(7, 0, -2));
        s.Up(6, 2);
        Assert.True(Quaternion.identity == shower.transform.rotation);
    }

    [Fact]
    public void CharacterHoldsEatsChangesStateAndSitsOnTheToilet()
    {
        PluginScene.Build();
        var girl = Add<CharacterBehaviour>(7, Y);
        girl.gameObject.AddComponent<Animator>();
        var fist = girl.transform;
        // The hand is expected to follow the RFIST_Transform found at the end of this path.
        foreach (var n in "Rig/Body_Transform/Body_Anim/Right_Front_UpperHand_Transform/RUHand_Anim/RLHand_Transform/RLHand_Anim/RFIST_Transform".Split('/'))
            fist = Make(n, fist).transform;
        fist.position = new Vector3(5, 3, -0.5f);
        fist.rotation = Quaternion.Euler(0, 0, 90);
        var hand = Add<CharacterHand>(7, Y, 0, girl);
        var mouth = Add<CharacterMouth>(7, 1, -0.5f, girl);
        foreach (var (n, h) in new[] { ("Stand", 2f), ("Sit", 1.5f) })
        {
            var box = Add<BoxCollider2D>(7, Y, 0, girl, n);
            box.size = new Vector2(1, h);
            Set(box.gameObject.AddComponent<CharacterState>(), "touchCollider", box);
        }
        Add<CharacterStateSleep>(7, Y, 0, girl, "Sleep").gameObject.AddComponent<BoxCollider2D>();
        (girl.currentBed = Add<IOBed>(0, 4)).rightOriented = true;
        var toys = new[] { 1.5f, -1.5f }.Select(x => Add<IOSimple>(x, Y)).ToArray();
        var rest = toys[0].gameObject.AddComponent<RestPoint>();
        rest.restPoint = new Vector3(0, -0.25f);
        rest.rotationInDegrees = 30;
        var horlicks = Add<IOEatableItem>(-5, Y);
        girl.gameObject.AddComponent<RestPoint>().restPoint = new Vector3(0, -0.5f);
        var toilet = Add<IOToilet>(4, 2, 0.5f);
        toilet.isStatic = toilet.characterOnly = true;
        toilet.restPoint = new Vector3(0, 0.5f, -0.1f);
        toilet.gameObject.AddComponent<Animator>();
        toilet.gameObject.AddComponent<AudioSource>();
        toilet.animator1 = Anim(Make("Flush", r.transform), "Idle", "PlayFlush");
        var tissue = Add<IOTissue_Princess>(3, 4);
        Build();

        Assert.True(fist.position == hand.transform.position && fist.rotation == hand.transform.rotation);
        Move(toys[0], hand);
        Move(toys[1], hand);
        Assert.Same(hand, toys[0].Parent);
        Assert.Null(toys[1].Parent);
        // The rest point (0, -0.25) becomes the local position (0, 0.25), and its 30° becomes the
        // local rotation.
        Assert.True(new Vector3(0, 0.25f) == toys[0].LocalPosition);
        Assert.True(Quaternion.Euler(0, 0, 30) == toys[0].transform.localRotation);
        Assert.Contains(Flurry.Flurry.Events, e => e.name == "Placed_On_Character");
        // Holding a toy raises animator layer 2 above 0.5. Pressing at the hand sets it back to 0.
        Assert.True(girl.animator.GetLayerWeight(2) > 0.5f);
        s.Down(5, 3.25f);
        Assert.Equal(0, girl.animator.GetLayerWeight(2));
        s.Up(5, 3.25f);

        Move(horlicks, mouth);
        Assert.True(Played("eating"));
        // Food given to the mouth is eaten: the eating clip plays and the item is moved far below
        // the scene.
        Assert.True(horlicks.Position.y < -50);

        var touch = (BoxCollider2D)girl.TouchCollider;
        // The touch collider takes the size of the active state's box. Sleep gives 6.52 × 2.82,
        // and the right-oriented bed picks the sleep-right trigger.
        Assert.True(new Vector2(1, 2) == touch.size);
        girl.SetState("Sit");
        Assert.True(new Vector2(1, 1.5f) == touch.size);
        Assert.Equal("sit", girl.animator.triggers.Last());
        girl.SetState("Sleep");
        Assert.True(new Vector2(6.52f, 2.82f) == touch.size);
        Assert.Equal("sleep-right", girl.animator.triggers.Last());

        var bag = s.Bags[1];
        Move(bag, toilet);
        // The toilet is characterOnly, so a bag is refused. The tissue is used up and starts the
        // flush.
        Assert.Null(bag.Parent);
        Move(tissue, toilet);
        Assert.True(tissue == null);
        Assert.True(Playing(toilet.animator1, "PlayFlush"));
        Move(girl, toilet);
        Assert.Same(toilet, girl.Parent);
        // The toilet's restPoint (0, 0.5, -0.1) minus the character's rest point (0, -0.5) gives
        // (0, 1, -0.1).
        Assert.True(new Vector3(0, 1, -0.1f) == girl.LocalPosition);
        Assert.Contains("chair occupied", toilet.animator.triggers);
    }
}
