// The level that a Unity scene would hold, built in code, with the objects named as src/ finds them.
using DogCommon;
using UnityEngine;
using UnityEngine.UI;

public static class Level
{
    /// <summary>
    /// Spawn point shared by the dog, its child objects and the GameLoop respawn location. The
    /// dog's collider is 0.7 high and centred at y 4.4, so its bottom sits at 4.05, just above the
    /// floor top at 4, and it settles onto the floor in its first frames.
    /// </summary>
    public static readonly Vector3 Start = new Vector3(2, 4.4f);
    /// <summary>
    /// Time at which Frame first saw the fridge's Opening parameter, or -1 while it has not. Build
    /// resets it because a static field outlives the scene it belongs to.
    /// </summary>
    static float fridgeOpening = -1;

    /// <summary>Clears the scene and builds the house level; the first frame starts its scripts.</summary>
    public static void Build()
    {
        // Host.Clear must come first: it removes every object of an earlier build and resets time
        // and input. GameObject.Find returns the first object with a name, so leftover objects
        // would be found instead of the new ones.
        Host.Clear();
        fridgeOpening = -1;
        // Every solid floor, table and the cupboard go on this layer; triggers keep their object's
        // own layer.
        int ground = LayerMask.NameToLayer("Ground");

        // z -10 keeps the camera in front of the level, which lies at z 0.
        GameObject camera = Make("MainCamera", 3.17f, 8, null, -10);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<FollowPlayerCamera>();
        camera.AddComponent<CameraControl>();
        // Respawning uses the same point as the first spawn.
        Make("GameLoop", 0, 0).AddComponent<GameLoop>().respawnlocation = Start;

        // Floors (top at y 4) with pits between them; under y 0 the dog falls off the screen.
        Solid(Make("Floor", 6.5f, 2), 17, 4, ground);
        // Make puts each floor's centre at y 2, so a height of 4 spans y 0 to 4. The first Floor
        // covers x -2 to 15, and SlipperyFloor continues from 15 to 19 with no gap.
        Solid(Make("SlipperyFloor", 17, 2), 4, 4, ground).tag = "Slippery";
        // The object is looked up again by name, which finds the one just made only while no
        // earlier object shares that name.
        GameObject.Find("SlipperyFloor").AddComponent<SlipperyPlat>();
        Solid(Make("Floor2", 23, 2), 8, 4, ground);
        // Floor2 ends at x 27 and Floor3 starts at 30, leaving a pit 3 wide between them.
        Solid(Make("Floor3", 31.5f, 2), 3, 4, ground);
        Solid(Make("Floor4", 42.5f, 2), 3, 4, ground);
        Solid(Make("Floor5", 51.5f, 2), 3, 4, ground);
        Solid(Make("Floor6", 64.5f, 2), 11, 4, ground);
        Solid(Make("Floor7", 76, 2), 8, 4, ground);
        // A 0.5 by 0.5 block over x 80 to 80.5 and y 4 to 4.5, forming a half-unit step at the
        // seam where Floor7 (72 to 80) meets Floor8 (80 to 90).
        Solid(Make("Cupboard", 80.25f, 4.25f), 0.5f, 0.5f, ground);
        Solid(Make("Floor8", 85, 2), 10, 4, ground);

        GameObject sofa = Make("SofaTop", 22.5f, 5.4f);
        // usedByEffector together with the one-way PlatformEffector2D lets the dog pass up through
        // the sofa top from below and then stand on it. Its top at y 5.5 is 1.5 above Floor2.
        Solid(sofa, 3, 0.2f, ground).usedByEffector = true;
        sofa.AddComponent<PlatformEffector2D>().useOneWay = true;

        GameObject characters = Make("Characters", 0, 0);
        // Make sets the world position before the parent, and setting a parent keeps the world
        // position, so the dog and its children all start at Start.
        GameObject dog = Make("Balthazar", Start.x, Start.y, characters.transform);
        dog.tag = "Player";
        // The dog's sprite starts fully transparent.
        dog.AddComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        dog.AddComponent<Animator>();
        dog.AddComponent<Rigidbody2D>().gravityScale = 2;
        dog.AddComponent<BoxCollider2D>().size = new Vector2(0.9f, 0.7f);
        dog.AddComponent<BalthazarController>().jumpForce = 9;
        GameObject pee = Make("PeeCollider", Start.x, Start.y, dog.transform);
        // The offset moves the pee trigger half a unit along x from the dog's centre.
        Trigger(pee, 0.4f, 0.6f).offset = new Vector2(0.5f, 0);
        pee.AddComponent<PeeCollider>();
        GameObject emitters = Make("ParticleEmitters", Start.x, Start.y, dog.transform);
        foreach (string name in new[] { "MoveParticles", "JumpParticles", "ScareParticles", "ExcitementParticles" })
            Make(name, Start.x, Start.y, emitters.transform).AddComponent<ParticleSystem>();
        Make("BalthazarAudio", 0, 0).AddComponent<AudioSource>();

        GameObject dustin = Make("Dustin", 5, 4.5f, characters.transform);
        dustin.AddComponent<SpriteRenderer>();
        dustin.AddComponent<Dustin>();
        dustin.AddComponent<HouseDustinMeetingBehaviour>();
        // Trigger keeps Dustin's own layer, so this collider stays on the default layer 0 rather
        // than Ground.
        Trigger(dustin, 2, 2);
        string[] destinations = { "First", "Second", "Third", "Fourth", "Fifth", "Sixth", "Seventh" };
        float[] xs = { 31.5f, 42.5f, 51.5f, 61, 68, 82, 86 };
        // Names and xs pair by index, so FirstDestination sits at x 31.5 over Floor3 and the last
        // one at 86 on Floor8. The bound of 7 must match both arrays.
        for (int i = 0; i < 7; i++) Make(destinations[i] + "Destination", xs[i], 4.5f);

        GameObject hydrant = Make("Hydrant", 9, 4.5f);
        hydrant.tag = "Checkpoint";
        hydrant.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/Devices/Hydrant/hydrant_simple");
        Trigger(hydrant, 0.6f, 1);
        hydrant.AddComponent<Hydrant>();
        // The bone and the light start hidden and dark.
        Make("HydrantBone", 9, 5.3f, hydrant.transform).AddComponent<SpriteRenderer>().enabled = false;
        Make("HydrantLight", 9, 5, hydrant.transform).AddComponent<Light>().intensity = 0;

        // Trigger returns the collider, and its gameObject leads back to JumpHelp. This trigger
        // covers x 11 to 13 and the tutorial one 13.5 to 14.5, both before the slippery floor at
        // 15.
        Trigger(Make("JumpHelp", 12, 5), 2, 3).gameObject.AddComponent<HelpBottomScript>().HelpText = "Press space to jump";
        Trigger(Make("JumpTutorial", 14, 5), 1, 3).gameObject.AddComponent<TutorialAreas>();

        GameObject table = Make("MovingTable", 35, 3.9f);
        // A centre at y 3.9 and a height of 0.2 put the table's top at 4, level with the floors.
        // It spans x 34 to 36, inside the pit from 33 to 41.
        Solid(table, 2, 0.2f, ground);
        MovingPlatform moving = table.AddComponent<MovingPlatform>();
        moving.moveSpeed = 0.04f;
        moving.rightRangeX = 4;
        moving.leftRangeX = 0;

        GameObject falling = Make("FallingTable", 47, 3.9f);
        // Spans x 46.2 to 47.8, in the pit between Floor4 (ending at 44) and Floor5 (starting at
        // 50).
        Solid(falling, 1.6f, 0.2f, ground);
        falling.AddComponent<SpriteRenderer>();
        Rigidbody2D body = falling.AddComponent<Rigidbody2D>();
        // A kinematic body with no gravity stays where it is until a script moves it or changes
        // these settings.
        body.isKinematic = true;
        body.gravityScale = 0;
        falling.AddComponent<FallingPlatform>().delay = 1.5f;

        GameObject rope = Make("Rope", 56, 9.5f);
        // With the offset, the trigger reaches from the anchor at y 9.5 down to 6, where LineTip
        // hangs. The rope is over the pit between x 53 and 59.
        Trigger(rope, 0.3f, 3.5f).offset = new Vector2(0, -1.75f);
        ToyLine line = rope.AddComponent<ToyLine>();
        line.pendulum = true;
        line.rotationSpeed = 1;
        line.smartsDrainRate = 0.02f;
        Make("LineTip", 56, 6, rope.transform);
        GameObject spinning = Make("SpinningRope", 25.5f, 9.5f);
        // This trigger reaches from y 9.5 down to 7, where the spinning rope's own LineTip is.
        Trigger(spinning, 0.3f, 2.5f).offset = new Vector2(0, -1.25f);
        spinning.AddComponent<ToyLine>().rotationSpeed = 2;
        // Both tips share the name LineTip, so GameObject.Find would give the first, the Rope's.
        // Each tip is a child of its own rope.
        Make("LineTip", 25.5f, 7, spinning.transform);

        Make("Attraction", 65, 4.5f).AddComponent<Attraction>().smartsDrainRate = 0.05f;
        GameObject vacuum = Make("VacuumCleaner", 76, 4.4f);
        vacuum.AddComponent<SpriteRenderer>();
        vacuum.AddComponent<Rigidbody2D>();
        // The 0.8-high collider centred at y 4.4 has its bottom at 4.0, resting on Floor7's top.
        vacuum.AddComponent<BoxCollider2D>().size = new Vector2(1, 0.8f);
        MovableScare scare = vacuum.AddComponent<MovableScare>();
        scare.speed = 2;
        scare.smartsDrainRate = 0.05f;

        // The fridge's Animator is driven by Frame below; its light and whirl start off.
        GameObject fridge = Make("FridgePortal", 88, 5);
        fridge.AddComponent<Animator>();
        fridge.AddComponent<FridgePortal>();
        Make("FridgePortalLight", 88, 5, fridge.transform).AddComponent<Light>().intensity = 0;
        Make("FridgePortalWhirl", 88, 5, fridge.transform).AddComponent<SpriteRenderer>().enabled = false;

        FloatDecoration butterfly = Make("Butterfly", 8, 7).AddComponent<FloatDecoration>();
        // The chained assignment sets both ranges to 0.5.
        butterfly.floatXRange = butterfly.floatYRange = 0.5f;
        Make("CeilingFan", 20, 10).AddComponent<RotateDecoration>().rotateZRange = 100;
        Make("Lamp", 30, 10).AddComponent<Light>().intensity = 2;
        // Looked up again by name, as with SlipperyFloor.
        GameObject.Find("Lamp").AddComponent<Flicker>();
        Make("ToyBall", 3, 4.2f).AddComponent<ToyBall>();
        Make("Broom", 63, 4.5f).AddComponent<Broom>();

        Make("UI", 0, 0).AddComponent<BaseUI>();
        Make("UICanvas", 0, 0).AddComponent<Canvas>();
        Make("Dialogue", 0, 0).AddComponent<Text>();
        // Program's status finds this object by the name Canvas to read its ThoughtBOX children;
        // the earlier UICanvas is a different object.
        GameObject canvas = Make("Canvas", 0, 0);
        canvas.AddComponent<Canvas>();
        Make("HelpText", 0, 0, canvas.transform).AddComponent<Text>().enabled = false;
        Make("ButtonText", 0, 0, canvas.transform).AddComponent<Text>().enabled = false;
        GameObject victory = Make("VictoryButton", 0, 0, canvas.transform);
        // Every part of the victory button starts disabled.
        victory.AddComponent<Button>().enabled = false;
        victory.AddComponent<Shadow>().enabled = false;
        victory.AddComponent<Outline>().enabled = false;
        victory.AddComponent<Image>().enabled = false;
        GameObject patreon = Make("PatreonButton", 0, 0, canvas.transform);
        // PatreonButton.ButtonClicked runs when this button is clicked, which is what Program's
        // click command does.
        patreon.AddComponent<Button>().onClick += patreon.AddComponent<PatreonButton>().ButtonClicked;
        GameObject filler = Make("Filler", 0, 0, canvas.transform);
        // Program's dump counts the opaque pixels across the middle row of this sprite's texture
        // and reports them as the filled amount.
        filler.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/UI/smartsbarfiller");
        filler.AddComponent<SmartsBar>();
    }

    /// <summary>Runs one frame and plays the fridge's opening, as its animation controller would.</summary>
    public static void Frame()
    {
        Host.Frame();
        // The null check covers a scene with no FridgePortal object.
        Animator fridge = GameObject.Find("FridgePortal")?.GetComponent<Animator>();
        // Nothing happens until the Animator has an Opening parameter.
        if (fridge == null || !fridge.parameters.ContainsKey("Opening")) return;
        // The first frame that sees the parameter records the time once; later frames keep that
        // time until Build resets it.
        if (fridgeOpening < 0) fridgeOpening = Time.time;
        // Host.Frame has already advanced Time.time. With a step of 0.02 and timeScale 1, Opening
        // first seen at t 3.00 makes Open play on every frame from t 4.00 onward, about 50 frames
        // later.
        if (Time.time - fridgeOpening >= 1) fridge.Play("Open");
    }

    /// <summary>
    /// Position is set before the parent, and assigning a parent keeps the world position, so x and
    /// y are world coordinates even for children. z defaults to 0 and is set only for the camera.
    /// </summary>
    static GameObject Make(string name, float x, float y, Transform parent = null, float z = 0)
    {
        GameObject g = new GameObject(name);
        g.transform.position = new Vector3(x, y, z);
        if (parent != null) g.transform.parent = parent;
        return g;
    }

    /// <summary>
    /// Sets the layer and adds a new BoxCollider2D on each call, returning it so callers can chain
    /// offset, tag or isTrigger. Calling Solid and Trigger on one object gives it two colliders.
    /// </summary>
    static BoxCollider2D Solid(GameObject g, float width, float height, int layer)
    {
        g.layer = layer;
        BoxCollider2D box = g.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        return box;
    }

    static BoxCollider2D Trigger(GameObject g, float width, float height)
    {
        // Passing the object's own layer leaves its layer unchanged, so the only difference from
        // Solid is isTrigger.
        BoxCollider2D box = Solid(g, width, height, g.layer);
        box.isTrigger = true;
        return box;
    }
}
