/*
 * Exercises the game's rules by building the level through the Play helpers, stepping it frame by
 * frame with simulated keys and asserting on positions, flags and component state. Most tests
 * start with Play.Level, which builds the level and runs 55 frames (or the count passed) before
 * anything is placed or measured. Range checks sweep hundreds of frames and keep the smallest and
 * largest value seen.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>The rules and branches that the game rests on.</summary>
public class RuleTests
{
    /// <summary>
    /// Play.Dog calls GameObject.Find on every access, so this always returns the dog in the level
    /// as it stands when used.
    /// </summary>
    static BalthazarController Dog => Play.Dog;

    /// <summary>
    /// Counts calls to each of the three Effect hooks so the assertions can see exactly how often
    /// Tick invoked each one.
    /// </summary>
    class Probe : Effect
    {
        public int applied, during, ended;
        public override void onApply() => applied++;
        public override void onDuration() => during++;
        public override void onEnd() => ended++;
    }

    [Fact]
    public void EffectsApplyOnceRunOutAndForeverNeverEnds()
    {
        Host.Clear();
        Probe timed = new Probe();
        timed.setDuration(0.05f);
        // With a 0.05 duration, two ticks give one apply and two duration calls with no end. The
        // third tick calls onEnd once and sets delete.
        timed.Tick();
        timed.Tick();
        Assert.Equal((1, 2, 0, false), (timed.applied, timed.during, timed.ended, timed.delete));
        timed.Tick();
        Assert.Equal((1, 2, 1, true), (timed.applied, timed.during, timed.ended, timed.delete));
        // An effect whose duration was never set is applied once in 100 ticks, and it never gets
        // onDuration, onEnd or the delete flag.
        Probe forever = new Probe();
        for (int i = 0; i < 100; i++) forever.Tick();
        Assert.Equal((1, 0, 0, false), (forever.applied, forever.during, forever.ended, forever.delete));

        Mob mob = new GameObject().AddComponent<Mob>();
        Probe brief = new Probe(), lasting = new Probe(), thought = new Probe { description = "thought" };
        // After one processEffects, the 0.01 effect is gone and the other two stay in the order
        // they were applied.
        brief.setDuration(0.01f);
        mob.applyEffect(brief);
        mob.applyEffect(lasting);
        mob.applyEffect(thought);
        mob.processEffects();
        Assert.Equal(new Effect[] { lasting, thought }, mob.activeEffects);
        // clearThoughts ends the effect described as "thought" and removeEffect ends lasting, once
        // each. The list empties only at the next processEffects.
        mob.clearThoughts();
        mob.removeEffect(lasting);
        Assert.Equal((1, 1), (thought.ended, lasting.ended));
        mob.processEffects();
        Assert.Empty(mob.activeEffects);
    }

    [Fact]
    public void DustinsSevenCutscenesPlayInOrderOnePerMeeting()
    {
        Play.Level();
        Dustin dustin = Play.Get<Dustin>("Dustin");
        // Each round puts the dog one unit left of Dustin and waits up to 10 frames for the
        // cutscene freeze. It holds space for 25 frames, checks that Dustin heads for the
        // destination named for that round, then waits up to 1000 frames until Dustin stops and
        // the dog is free.
        foreach (string next in new[] { "First", "Second", "Third", "Fourth", "Fifth", "Sixth", "Seventh" })
        {
            Play.Put("Balthazar", dustin.transform.position.x - 1, 4.4f);
            Play.Until(() => Dog.frozen, 10);
            Play.Frames(25, "space");
            Assert.Equal(GameObject.Find(next + "Destination").transform.position, dustin.destination);
            Play.Until(() => !dustin.travelling && !Dog.frozen);
        }
        // After the seventh meeting, standing by Dustin again must not freeze the dog.
        Play.Put("Balthazar", dustin.transform.position.x - 1, 4.4f);
        Play.Frames(5);
        Assert.False(Dog.frozen);
    }

    [Fact]
    public void ACutsceneLastsUntilEveryParticipantsThoughtsAreDone()
    {
        Play.Level();
        // The dog walks right for up to 200 frames until frozen. 410 frames later its thought box
        // still reads "Woof!" with the follow camera off, and after 60 more the camera is back and
        // the box is destroyed.
        Play.Until(() => Dog.frozen, 200, "right");
        Play.Frames(410);
        Assert.Equal("Woof!", Play.Get<UnityEngine.UI.Text>("ThoughtBOXBalthazar").text);
        Assert.False(Play.Get<FollowPlayerCamera>("MainCamera").enabled);
        Play.Frames(60);
        Assert.True(Play.Get<FollowPlayerCamera>("MainCamera").enabled);
        Assert.Null(GameObject.Find("ThoughtBOXBalthazar"));
    }

    [Fact]
    public void ScaresNeedTheDogInTheirRangeBoxAndInSight()
    {
        Play.Level();
        GameObject spider = new GameObject("Spider");
        spider.transform.position = new Vector3(12, 4.5f);
        spider.AddComponent<Scare>().smartsDrainRate = 1;
        Play.Frames(1);
        // Sets smarts to 5, places the dog, runs one frame and returns the drop. With drain rate
        // 1, a drop of 0.999 means drained, and -0.001 (smarts rose slightly) means not drained.
        float Drain(float x)
        {
            Dog.smarts = 5;
            Play.Put("Balthazar", x, 4.4f);
            Play.Frames(1);
            return 5 - Dog.smarts;
        }
        Assert.Equal(0.999f, Drain(10), 4);
        Assert.Equal(-0.001f, Drain(6.5f), 4);
        // A Ground-layer box at x 11 lies between the spider at 12 and the dog at 10 and stops the
        // drain. Tagging it TransparentToScares lets sight through again.
        GameObject wall = new GameObject("Wall");
        wall.transform.position = new Vector3(11, 4.5f);
        wall.layer = LayerMask.NameToLayer("Ground");
        wall.AddComponent<BoxCollider2D>();
        Assert.Equal(-0.001f, Drain(10), 4);
        wall.tag = "TransparentToScares";
        Assert.Equal(0.999f, Drain(10), 4);
        GameObject solid = new GameObject("Solid");
        solid.transform.position = new Vector3(9, 4.5f);
        solid.layer = LayerMask.NameToLayer("Ground");
        solid.AddComponent<BoxCollider2D>();
        Assert.Equal(-0.001f, Drain(7.5f), 4);
        // At x 10 the dog is in range and in sight, so only the freeze stops the drain here.
        Dog.frozen = true;
        Assert.Equal(-0.001f, Drain(10), 4);
    }

    [Fact]
    public void TheVacuumCleanerTurnsAtTheLedgeAndTheWall()
    {
        Play.Level();
        Transform vacuum = GameObject.Find("VacuumCleaner").transform;
        // Starting min at 100 and max at 0 lets the first sample replace both.
        float min = 100, max = 0;
        for (int i = 0; i < 400; i++)
        {
            Play.Frames(1);
            min = Math.Min(min, vacuum.position.x);
            max = Math.Max(max, vacuum.position.x);
        }
        Assert.InRange(min, 72.5f, 73);
        Assert.InRange(max, 79.2f, 79.5f);
    }

    [Fact]
    public void TheRopeLimitsClimbingAndDropsTheDogWithoutSmarts()
    {
        ToyLine rope = Play.OnTheRope();
        // While hanging the dog is parented to the rope, so localPosition is measured along it.
        // Climbing up from just below the top, or down from just past the tip, leaves it unmoved.
        Dog.transform.localPosition = new Vector3(0, -0.05f);
        Play.Frames(1, "up", "space");
        Assert.Equal(-0.05f, Dog.transform.localPosition.y, 4);
        Dog.transform.localPosition = new Vector3(0, rope.getTipLocal().y + 0.05f);
        Play.Frames(1, "down", "space");
        Assert.Equal(rope.getTipLocal().y + 0.05f, Dog.transform.localPosition.y, 4);
        Dog.transform.localPosition = new Vector3(0, -2);
        // With 0.1 smarts, pressing up does not climb. Within 10 frames the dog drops with smarts
        // near 0, gravity scale 2 and its parent set back to Characters.
        Dog.smarts = 0.1f;
        Play.Frames(1, "up", "space");
        Assert.Equal(-2, Dog.transform.localPosition.y, 4);
        Play.Until(() => !Dog.hanging, 10);
        Assert.Equal(0, Dog.smarts, 2);
        Assert.Equal(2, Dog.r.gravityScale);
        Assert.Same(GameObject.Find("Characters").transform, Dog.transform.parent);

        ToyLine line = new GameObject("Line").AddComponent<ToyLine>();
        GameObject tip = new GameObject("LineTip");
        tip.transform.parent = line.transform;
        tip.transform.position = new Vector3(0, -4);
        // The segment runs from the origin to the tip at (0,-4). Points beside it project onto it,
        // while points beyond either end clamp to that end.
        Assert.Equal(new Vector3(0, -1), line.getNearestPointToLine(new Vector3(2, -1)));
        Assert.Equal(Vector3.zero, line.getNearestPointToLine(new Vector3(1, 3)));
        Assert.Equal(new Vector3(0, -4), line.getNearestPointToLine(new Vector3(1, -9)));
    }

    [Fact]
    public void RopesSwingWithinTheirAngleOrSpin()
    {
        Play.Level(1);
        Transform rope = GameObject.Find("Rope").transform;
        float min = 0, max = 0, z = 0;
        for (int i = 0; i < 200; i++)
        {
            Play.Frames(1);
            z = rope.rotation.eulerAngles.z;
            // eulerAngles.z lies in 0..360, so angles above 180 are shifted to negatives (330
            // becomes -30) to measure a swing of about ±30.
            min = Math.Min(min, z > 180 ? z - 360 : z);
            max = Math.Max(max, z > 180 ? z - 360 : z);
        }
        Assert.InRange(max, 29.9f, 31.1f);
        Assert.InRange(min, -31.1f, -29.9f);
        Play.Get<ToyLine>("Rope").pendulum = false;
        Play.Frames(10);
        // With pendulum off, 10 frames turn the rope 10 more degrees, wrapped at 360.
        Assert.Equal((z + 10) % 360, rope.rotation.eulerAngles.z, 1);
    }

    [Fact]
    public void MovingPlatformsTurnNearTheEndsOfTheirRange()
    {
        Play.Level(1);
        GameObject lift = new GameObject("Lift");
        lift.transform.position = new Vector3(0, 20);
        MovingPlatform moving = lift.AddComponent<MovingPlatform>();
        // The lift moves only vertically, at 0.05 a frame, one unit each way from y 20. The first
        // 20 frames are skipped, and it turns 0.05 to 0.1 short of 19 and 21.
        moving.moveSpeed = 0;
        moving.moveSpeedY = 0.05f;
        moving.upRangeY = moving.downRangeY = 1;
        Transform table = GameObject.Find("MovingTable").transform;
        float minX = 100, maxX = 0, minY = 100, maxY = 0;
        for (int i = 0; i < 300; i++)
        {
            Play.Frames(1);
            if (i < 20) continue;
            minX = Math.Min(minX, table.position.x);
            maxX = Math.Max(maxX, table.position.x);
            minY = Math.Min(minY, lift.transform.position.y);
            maxY = Math.Max(maxY, lift.transform.position.y);
        }
        Assert.InRange(maxX, 38.9f, 38.94f);
        Assert.InRange(minX, 35.06f, 35.1f);
        Assert.InRange(maxY, 20.9f, 20.95f);
        Assert.InRange(minY, 19.05f, 19.1f);
    }

    [Fact]
    public void AFallingPlatformWithoutDelayFallsAtOnceAndMayKeepItsLayer()
    {
        Play.Level();
        FallingPlatform platform = Play.Get<FallingPlatform>("FallingTable");
        // With no delay, standing on the platform makes its body non-kinematic within 5 frames.
        // With collidesWithGround set, it stays on the Ground layer with sorting order 0.
        platform.delay = 0;
        platform.collidesWithGround = true;
        Play.Put("Balthazar", 47, 4.4f);
        Play.Frames(5);
        Assert.False(platform.GetComponent<Rigidbody2D>().isKinematic);
        Assert.Equal(LayerMask.NameToLayer("Ground"), platform.gameObject.layer);
        Assert.Equal(0, platform.GetComponent<SpriteRenderer>().sortingOrder);
    }
}
