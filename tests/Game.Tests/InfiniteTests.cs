/*
 * Checks that entering an infinite-mode midpoint trigger spawns exactly one sector from the hard
 * set at the generator's next position. It also checks that the trigger's collider is disabled and
 * that the next position moves 75 along x.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class InfiniteTests : GameTest
{
    [Fact]
    public void EnteringAMidpointPastTheMediumBandCreatesOneHardSectorAtTheNextPosition()
    {
        Player(250);
        var generator = new GameObject("InfiniteGenerator").AddComponent<InfiniteGenerator>();
        generator.EasyIntervals = 2;
        generator.MediumIntervals = 2;
        // Easy and medium slots each share one template, while the hard slots get distinct names,
        // so a clone's name shows which band it came from.
        generator.EasySector01 = generator.EasySector02 = generator.EasySector03 = new GameObject("Easy", true);
        generator.MediumSector01 = generator.MediumSector02 = generator.MediumSector03 = new GameObject("Medium", true);
        generator.HardSector01 = new GameObject("Hard1", true);
        generator.HardSector02 = new GameObject("Hard2", true);
        generator.HardSector03 = new GameObject("Hard3", true);
        var midpoint = new GameObject("MidPoint");
        midpoint.AddComponent<InfiniteMidPointBrain>();
        midpoint.AddComponent<Collider>().isTrigger = true;
        // One frame lets the generator start before the next sector position is read.
        Frames(1);
        Vector3 next = InfiniteGeneratorStateManager.GetNextSectorPosition();

        Engine.Contact(Find("Player"), midpoint, true);
        // Several frames pass so that a repeated spawn would show up as a second clone.
        Frames(5);

        var clones = Engine.Live().Where(go => go.name.EndsWith("(Clone)")).ToArray();
        Assert.Single(clones);
        Assert.StartsWith("Hard", clones[0].name);
        Assert.Equal(next, clones[0].transform.position);
        Assert.False(midpoint.GetComponent<Collider>().enabled);
        Assert.Equal(next + new Vector3(75, 0, 0), InfiniteGeneratorStateManager.GetNextSectorPosition());
    }
}
