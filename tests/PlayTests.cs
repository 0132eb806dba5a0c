using UnityEngine;
using Xunit;

// The play scene (example/PlayScene.cs) driven through Input.
public class PlayTests : EngineTest
{
    [Fact]
    public void BagLetGoOverTheShelfSettlesOnItsLine()
    {
        var scene = PlayScene.Build();
        var bag = scene.Bags[0];
        // Press on the first bag where it rests on the floor, lift it above the shelf and let go
        // there. The 30 frames give the bag time to drop onto the shelf line.
        scene.Down(-3, PlayScene.FloorY + 0.6f);
        scene.Drag(-4, PlayScene.ShelfY + 1.2f);
        scene.Up(-4, PlayScene.ShelfY + 1.2f);
        scene.Wait(30);

        Assert.Same(scene.Shelf, bag.Parent);
        Assert.Equal(PlayScene.ShelfY, bag.Bottom, 3);
        Assert.Equal(-4, bag.Position.x, 3);
    }

    [Fact]
    public void WeighMachineShowsTheWeightUntilTheBagIsPickedUp()
    {
        var scene = PlayScene.Build();
        Assert.Equal("0.00", scene.WeighText.text);

        scene.Down(-3, PlayScene.FloorY + 0.6f);
        scene.Drag(4, PlayScene.WeighY + 1);
        scene.Up(4, PlayScene.WeighY + 1);
        scene.Wait(30);
        // The machine reads 20.00 only while the bag rests on it. Picking the bag up again resets
        // it to 0.00 at once.
        Assert.Equal("20.00", scene.WeighText.text);
        Assert.Equal(PlayScene.WeighY, scene.Bags[0].Bottom, 3);

        scene.Down(4, PlayScene.WeighY + 0.6f);
        Assert.Equal("0.00", scene.WeighText.text);
    }

    [Fact]
    public void BagLetGoInTheAirFallsToTheFloor()
    {
        var scene = PlayScene.Build();
        var bag = scene.Bags[1];
        scene.Down(0, PlayScene.FloorY + 0.6f);
        scene.Drag(1, 3);
        scene.Up(1, 3);
        // Right after release the bag is still in the air. It reaches the floor only during the
        // wait, and it keeps the x it was let go at.
        Assert.True(bag.Bottom > 2);

        scene.Wait(40);
        Assert.Equal(PlayScene.FloorY, bag.Bottom, 3);
        Assert.Equal(1, bag.Position.x, 3);
        Assert.Same(scene.Floor.transform.parent, bag.transform.parent);
    }
}
