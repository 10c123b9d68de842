/*
 * Plays the game on the example level and checks what the scene holds after given numbers of
 * frames. Each test builds the level, then advances with Play.Frames or Play.Until, optionally
 * naming keys held during those frames, and fetches components by object name with Play.Get. The
 * text these calls return includes the console output, so sounds show up as the stub audio
 * source's "play" lines.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each thing the game does, played on the example's level.</summary>
public class GameTests
{
    /// <summary>
    /// Both are read at each use, so they follow whichever level the test has just built.
    /// </summary>
    static BalthazarController Dog => Play.Dog;
    static Vector3 DogAt => Dog.transform.position;

    [Fact]
    public void StartUpFadesInTheFrozenDog()
    {
        Level.Build();
        Play.Frames(1);
        Assert.Same(Play.Get<Camera>("MainCamera"), Camera.current);
        Assert.True(Dog.frozen);
        Assert.InRange(Play.Get<SpriteRenderer>("Balthazar").color.a, 0.01f, 0.1f);
        Assert.False(Play.Get<ParticleSystem>("MoveParticles").isPlaying);
        Assert.False(Play.Get<ParticleSystem>("ExcitementParticles").isPlaying);
        Assert.Equal("Landing", Dog.LandingSound.name);
        // After 52 more frames the fade is over: the dog is unfrozen and fully opaque.
        Play.Frames(52);
        Assert.False(Dog.frozen);
        Assert.True(Play.Get<SpriteRenderer>("Balthazar").color.a >= 1);
    }

    [Fact]
    public void WalkingSetsTheSpeedAndFlipsTheDog()
    {
        Play.Level();
        // Holding left for five frames sets the velocity to -5 and mirrors the sprite, the pee
        // collider and the particle emitters. The animator still gets the speed as a positive 5.
        Play.Frames(5, "left");
        Assert.Equal(-5, Dog.r.velocity.x);
        Assert.True(Play.Get<SpriteRenderer>("Balthazar").flipX);
        Assert.Equal(-1, GameObject.Find("PeeCollider").transform.localScale.x);
        Assert.Equal(-1, GameObject.Find("ParticleEmitters").transform.localScale.x);
        Assert.Equal(5f, Dog.a.parameters["WalkingSpeed"]);
        Assert.Equal(false, Dog.a.parameters["IsSlipping"]);
        // The two calls net +3 − 1 = 2. With no key held, that 2 is the whole velocity after the
        // next frame, and one frame later it is back to 0.
        Dog.applyExternalForce(new Vector2(3, 0));
        Dog.substractExternalForce(new Vector2(1, 0));
        Play.Frames(1);
        Assert.Equal(2, Dog.r.velocity.x, 3);
        Play.Frames(1);
        Assert.Equal(0, Dog.r.velocity.x);
        // A force of 30 exceeds the cap, so the velocity is clipped to speedCapX.
        Dog.applyExternalForce(new Vector2(30, 0));
        Play.Frames(1);
        Assert.Equal(Dog.speedCapX, Dog.r.velocity.x);
    }

    [Fact]
    public void OnASlipperyFloorTheDogAcceleratesAndSlides()
    {
        Play.Level();
        // Position 17 is on the slippery floor. Five idle frames let the dog land before any input
        // starts.
        Play.Put("Balthazar", 17, 4.4f);
        Play.Frames(5);
        // Four frames of right leave the velocity at only 2, not the walking 5, and three frames
        // without input keep it at 2. So on this floor speed builds up gradually and is kept while
        // sliding.
        Play.Frames(4, "right");
        Assert.Equal(2, Dog.r.velocity.x, 3);
        Play.Frames(3);
        Assert.Equal(2, Dog.r.velocity.x, 3);
        Assert.Equal(true, Dog.a.parameters["IsSlipping"]);
    }

    [Fact]
    public void SpaceJumpsOnlyWhenGroundedAndAfterTheDelay()
    {
        Play.Level();
        // Space on the first frame jumps at once: the jump sound plays, and the upward velocity
        // and Jumping flag are set.
        Assert.Contains("play Jump", Play.Frames(1, "space"));
        Assert.True(Dog.r.velocity.y > 0);
        Assert.Equal(true, Dog.a.parameters["Jumping"]);
        Play.Frames(5);
        // A second press in the air does nothing.
        Assert.DoesNotContain("play Jump", Play.Frames(1, "space"));
        Play.Until(() => Dog.grounded);
        Assert.Equal(false, Dog.a.parameters["Jumping"]);
        // After landing, 40 frames of held space bring no jump but the next 15 do. So the jump
        // delay ends between frame 41 and frame 55 after touching ground.
        Assert.DoesNotContain("play Jump", Play.Frames(40, "space"));
        Assert.Contains("play Jump", Play.Frames(15, "space"));
    }

    [Fact]
    public void DownAndSpaceDropsThroughTheOneWayPlatform()
    {
        Play.Level();
        // Put above the sofa, the dog settles on its top at y 5.85.
        Play.Put("Balthazar", 22.5f, 5.9f);
        Play.Frames(10);
        Assert.Equal(5.85f, DogAt.y, 2);
        // Down plus space for two frames turns SofaTop into a trigger, so the dog falls through.
        // Forty frames later it stands at 4.35 and the sofa top is solid again.
        Play.Frames(2, "down", "space");
        Assert.True(Play.Get<BoxCollider2D>("SofaTop").isTrigger);
        Play.Frames(40);
        Assert.Equal(4.35f, DogAt.y, 2);
        Assert.False(Play.Get<BoxCollider2D>("SofaTop").isTrigger);
    }

    [Fact]
    public void FallingOffTheScreenRespawnsTheDog()
    {
        Play.Level();
        // Smarts are lowered first to show that a respawn refills them to 10.
        Dog.smarts = 3;
        Play.Put("Balthazar", 28.5f, 4.4f);
        // At 28.5 the dog drops off the level. The loop waits at most 200 frames for the respawn,
        // detected as x coming back under 28. The test then checks the death sound, the start
        // position and the camera snapping to the dog.
        string output = Play.Until(() => DogAt.x < 28, 200);
        Assert.Contains("play Death", output);
        Assert.Equal(Level.Start.x, DogAt.x);
        Assert.Equal(10, Dog.smarts);
        Assert.Equal(DogAt.x, GameObject.Find("MainCamera").transform.position.x);
    }

    [Fact]
    public void SmartsRegenerateAndScareTheDogWhenLow()
    {
        Play.Level();
        // From 5, one frame regenerates 0.001 smarts and starts the scare particles; on the next
        // frame the excitement particles take over.
        Dog.smarts = 5;
        Play.Frames(1);
        Assert.Equal(5.001f, Dog.smarts, 4);
        Assert.True(Play.Get<ParticleSystem>("ScareParticles").isPlaying);
        Play.Frames(1);
        Assert.True(Play.Get<ParticleSystem>("ExcitementParticles").isPlaying);
        Assert.False(Play.Get<ParticleSystem>("ScareParticles").isPlaying);
        // Near zero smarts the scare sound plays once and sets Scared; the following frame does
        // not repeat it.
        Dog.smarts = 0.05f;
        Assert.Contains("play Scare", Play.Frames(1));
        Assert.Equal(true, Dog.a.parameters["Scared"]);
        Assert.DoesNotContain("play Scare", Play.Frames(1));
        // At 10, the smarts stay at 10 over two frames and Scared clears.
        Dog.smarts = 10;
        Play.Frames(2);
        Assert.Equal(10, Dog.smarts);
        Assert.Equal(false, Dog.a.parameters["Scared"]);
    }

    [Fact]
    public void TheSmartsBarFillsWithTheSmartsLeft()
    {
        Play.Level();
        // With 5 smarts the fill texture is opaque at column 50 and transparent from column 51.
        Dog.smarts = 5;
        Play.Frames(1);
        Texture2D fill = Play.Get<SpriteRenderer>("Filler").sprite.texture;
        Assert.Equal(1, fill.GetPixel(50, 5).a);
        Assert.Equal(0, fill.GetPixel(51, 5).a);
    }

    [Fact]
    public void PeeingOnAHydrantMakesItTheCheckpoint()
    {
        Play.Level();
        // At 8.6 the dog is beside the hydrant, whose sprite and bone show. Moved to 11, it walks
        // left until the sprite is "hydrant" again, which stops it near x 10.
        Play.Put("Balthazar", 8.6f, 4.4f);
        Play.Frames(2);
        SpriteRenderer hydrant = Play.Get<SpriteRenderer>("Hydrant");
        Assert.Equal("hydrant", hydrant.sprite.name);
        Assert.True(Play.Get<SpriteRenderer>("HydrantBone").enabled);
        Play.Put("Balthazar", 11, 4.4f);
        Play.Frames(1);
        Play.Until(() => hydrant.sprite.name == "hydrant", 30, "left");
        Assert.InRange(DogAt.x, 9.9f, 10.1f);
        // Space there pees: the dog freezes, the hydrant sprite changes, its light goes to 3 and
        // the GameLoop records it as the checkpoint. Five frames later the bone has turned about 6
        // degrees.
        Play.Frames(1, "space");
        Assert.True(Dog.frozen);
        Assert.Equal(true, Dog.a.parameters["Peeing"]);
        Assert.Equal("statechange", hydrant.sprite.name);
        Assert.Equal(3, Play.Get<Light>("HydrantLight").intensity);
        Assert.Same(Play.Get<Hydrant>("Hydrant"), Play.Get<GameLoop>("GameLoop").lastCheckPoint);
        Play.Frames(5);
        Assert.Equal(6, GameObject.Find("HydrantBone").transform.rotation.eulerAngles.z, 1);
        // A fall after that respawns the dog at x 9 rather than at Level.Start.
        Play.Put("Balthazar", 28.5f, 4.4f);
        Play.Until(() => DogAt.x < 28, 200);
        Assert.Equal(9, DogAt.x);
    }

    [Fact]
    public void MeetingDustinPlaysTheIntroduction()
    {
        Play.Level();
        // Walking right until the dog freezes reaches Dustin, and the camera stops following
        // during the scene.
        Play.Until(() => Dog.frozen, 200, "right");
        Assert.False(Play.Get<FollowPlayerCamera>("MainCamera").enabled);
        Play.Frames(1);
        Text bubble = Play.Get<Text>("ThoughtBOXDustin");
        Assert.Equal("Balthazar! Wonderful to see you!", bubble.text);
        Assert.Equal(new Cutscene().dColor, bubble.color);
        Assert.Same(GameObject.Find("Canvas").transform, bubble.transform.parent);
        // After 100 frames the second line shows and the camera has moved in from z -10. Holding
        // space for 25 frames closes the bubble, restores camera following and sends Dustin toward
        // FirstDestination. Fifty-five frames later the dog can move again.
        Play.Frames(100);
        Assert.Equal("Gooooooood boy!", Play.Get<Text>("ThoughtBOXDustin").text);
        Assert.True(GameObject.Find("MainCamera").transform.position.z > -10);
        Play.Frames(25, "space");
        Assert.Null(GameObject.Find("ThoughtBOXDustin"));
        Assert.True(Play.Get<FollowPlayerCamera>("MainCamera").enabled);
        Assert.Equal(GameObject.Find("FirstDestination").transform.position, Play.Get<Dustin>("Dustin").destination);
        Play.Frames(55);
        Assert.False(Dog.frozen);
    }

    [Fact]
    public void TheCameraFollowsTheDogAboveGroundAndRightOfTheBarrier()
    {
        Play.Level();
        // The camera starts at (3.171595, 8, -10). After 100 frames with the dog at x 42 it has
        // caught up in x, but it stays at y 8 although the dog stands at 4.4.
        Assert.Equal(new Vector3(3.171595f, 8, -10), GameObject.Find("MainCamera").transform.position);
        Play.Put("Balthazar", 42, 4.4f);
        Play.Frames(100);
        Vector3 camera = GameObject.Find("MainCamera").transform.position;
        Assert.Equal(42, camera.x, 1);
        Assert.Equal(8, camera.y);
    }

    [Fact]
    public void TheVacuumCleanerDrainsSmartsNearby()
    {
        Play.Level();
        // One frame beside the vacuum cleaner at x 73 costs 0.05 smarts.
        Play.Put("Balthazar", 73, 4.4f);
        Play.Frames(1);
        Assert.Equal(10 - 0.05f, Dog.smarts, 4);
    }

    [Fact]
    public void AnAttractionDrainsSmartsAndReversesOnLeaving()
    {
        Play.Level();
        Attraction attraction = Play.Get<Attraction>("Attraction");
        // At x 64 the attraction drains 0.05 in a frame. wasInRange only turns true after a frame
        // with smarts at 0.05, and it is false again once the dog is moved out to 59.5.
        Play.Put("Balthazar", 64, 4.4f);
        Play.Frames(1);
        Assert.Equal(10 - 0.05f, Dog.smarts, 4);
        Assert.False(attraction.wasInRange);
        Dog.smarts = 0.05f;
        Play.Frames(1);
        Assert.True(attraction.wasInRange);
        Play.Put("Balthazar", 59.5f, 4.4f);
        Play.Frames(1);
        Assert.False(attraction.wasInRange);
    }

    [Fact]
    public void TheDogHangsOnTheRopeClimbsAndJumpsOff()
    {
        // Once on the rope, the dog is parented to it and its gravity is off.
        ToyLine rope = Play.OnTheRope();
        Assert.True(Dog.hanging);
        Assert.Same(rope.transform, Dog.transform.parent);
        Assert.Equal(0, Dog.r.gravityScale);
        float y = Dog.transform.localPosition.y;
        // Up plus space climbs 0.1 in local y and costs 0.02 smarts for that frame.
        Play.Frames(1, "up", "space");
        Assert.Equal(y + 0.1f, Dog.transform.localPosition.y, 3);
        Assert.Equal(10 - 0.02f, Dog.smarts, 4);
        // Right plus space jumps off, reparents the dog to Characters and disables the rope's
        // collider. The collider is still off after 20 frames and back on after 30.
        Assert.Contains("play Jump", Play.Frames(1, "right", "space"));
        Assert.False(Dog.hanging);
        Assert.Same(GameObject.Find("Characters").transform, Dog.transform.parent);
        Assert.False(Play.Get<BoxCollider2D>("Rope").enabled);
        Play.Frames(20);
        Assert.False(Play.Get<BoxCollider2D>("Rope").enabled);
        Play.Frames(10);
        Assert.True(Play.Get<BoxCollider2D>("Rope").enabled);
    }

    [Fact]
    public void AMovingPlatformCarriesTheGroundedDog()
    {
        Play.Level();
        Transform table = GameObject.Find("MovingTable").transform;
        // While the dog stands on the moving table, its x changes by exactly as much as the
        // table's over 10 frames.
        Play.Put("Balthazar", table.position.x, 4.4f);
        Play.Frames(5);
        float dog = DogAt.x, start = table.position.x;
        Play.Frames(10);
        Assert.True(table.position.x > start);
        Assert.Equal(table.position.x - start, DogAt.x - dog, 3);
    }

    [Fact]
    public void AFallingPlatformFallsAfterItsDelayAndRespawns()
    {
        Play.Level();
        Rigidbody2D table = Play.Get<Rigidbody2D>("FallingTable");
        // With the dog put at x 47, the table stays kinematic for 70 frames. Within 10 more it
        // becomes dynamic, moves to the FallingPlatforms layer and drops below 3.9.
        Play.Put("Balthazar", 47, 4.4f);
        Play.Frames(70);
        Assert.True(table.isKinematic);
        Play.Frames(10);
        Assert.False(table.isKinematic);
        Assert.Equal(LayerMask.NameToLayer("FallingPlatforms"), table.gameObject.layer);
        Assert.True(table.transform.position.y < 3.9f);
        // Once it is kinematic again, 20 more frames put it back at 3.9 on the Ground layer.
        Play.Until(() => table.isKinematic, 200);
        Play.Frames(20);
        Assert.Equal(3.9f, table.transform.position.y);
        Assert.Equal(LayerMask.NameToLayer("Ground"), table.gameObject.layer);
    }

    [Fact]
    public void TheFridgePortalOpensAndShowsTheVictoryButton()
    {
        Play.Level();
        // Ten frames at x 87 start the portal opening, with a dim light and a hidden button. Fifty
        // more show the whirl, raise the light to between 2 and 5, and enable every part of the
        // victory button.
        Play.Put("Balthazar", 87, 4.4f);
        Play.Frames(10);
        Assert.Equal(true, Play.Get<Animator>("FridgePortal").parameters["Opening"]);
        Assert.Equal(0.1f, Play.Get<Light>("FridgePortalLight").intensity, 3);
        Assert.False(Play.Get<Image>("VictoryButton").enabled);
        Play.Frames(50);
        Assert.True(Play.Get<SpriteRenderer>("FridgePortalWhirl").enabled);
        Assert.InRange(Play.Get<Light>("FridgePortalLight").intensity, 2, 5);
        Assert.True(Play.Get<Text>("ButtonText").enabled);
        Assert.True(Play.Get<Button>("VictoryButton").enabled);
        Assert.True(Play.Get<Shadow>("VictoryButton").enabled);
        Assert.True(Play.Get<Outline>("VictoryButton").enabled);
        Assert.True(Play.Get<Image>("VictoryButton").enabled);
    }

    [Fact]
    public void AHelpZoneShowsPulsingTextWhileTheDogIsInside()
    {
        Play.Level();
        Text help = Play.Get<Text>("HelpText");
        // Inside the help zone at x 12 the text is enabled. Its alpha follows 0.7 + sin(5t)/4,
        // with t one 0.02 step before the current Time.time. At x 2 it is hidden again.
        Play.Put("Balthazar", 12, 4.4f);
        Play.Frames(2);
        Assert.True(help.enabled);
        Assert.Equal("Press space to jump", help.text);
        Assert.Equal(0.7f + Mathf.Sin((Time.time - 0.02f) * 5) / 4, help.color.a, 4);
        Play.Put("Balthazar", 2, 4.4f);
        Play.Frames(2);
        Assert.False(help.enabled);
    }

    [Fact]
    public void ATutorialAreaLogsItsName()
    {
        Play.Level();
        Play.Put("Balthazar", 14, 4.4f);
        // The area's name appears in the output of the first frame the dog spends inside it.
        Assert.Contains("JumpTutorial", Play.Frames(1));
    }

    [Fact]
    public void DecorationsFloatTurnAndFlicker()
    {
        Play.Level();
        // The butterfly starts 0.5 units from (8, 7), and the fan turns by 1000·sin(0.02) degrees
        // over ten frames. The lamp's range and z move by the same offset its intensity has from
        // 2.
        Vector3 butterfly = GameObject.Find("Butterfly").transform.position;
        Assert.Equal(0.5f, (butterfly - new Vector3(8, 7)).magnitude, 3);
        float fan = GameObject.Find("CeilingFan").transform.rotation.eulerAngles.z;
        Play.Frames(10);
        Assert.Equal(fan + 1000 * Mathf.Sin(0.02f), GameObject.Find("CeilingFan").transform.rotation.eulerAngles.z, 2);
        Light lamp = Play.Get<Light>("Lamp");
        Assert.NotEqual(2, lamp.intensity);
        Assert.Equal(lamp.intensity - 2, lamp.range - 10, 4);
        Assert.Equal(lamp.intensity - 2, lamp.transform.position.z, 4);
    }

    [Fact]
    public void ThePatreonButtonOpensItsPage()
    {
        Level.Build();
        System.IO.StringWriter output = new System.IO.StringWriter();
        // Console output goes into a StringWriter to capture the "open" line that the click
        // writes. Standard output is restored before the assertion, so a failure does not leave
        // later output captured.
        System.Console.SetOut(output);
        Play.Get<Button>("PatreonButton").Click();
        System.Console.SetOut(new System.IO.StreamWriter(System.Console.OpenStandardOutput()) { AutoFlush = true });
        Assert.Equal("open https://www.patreon.com/examplestudio", output.ToString().Trim());
    }
}
