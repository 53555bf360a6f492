/*
 * Builds every scene in code. Register stores one builder per scene name in Loop.scenes, and Loop
 * runs that builder when the name is loaded, creating each object and component directly. Small
 * helpers make a positioned object, a renderer with the shared placeholder sprite, a trigger box,
 * a solid kinematic block or a text label, and the builders combine them. Component settings are
 * written by field name through the reflective Set extension, chained because Set returns its
 * target. In Game the order of creation matters, since each Set needs the object it hands over to
 * exist already.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// One placeholder sprite, shared by every renderer that Sprite creates; the ending and arm
    /// sprites are separate named instances made where they are used.
    /// </summary>
    private static readonly Sprite blank = new Sprite { name = "blank" };

    /// <summary>
    /// Two lines of dialogue per carrier, read as talks[i] in Carrier. Game makes carriers 0 to 5,
    /// so these six entries must stay in step with that loop or the index runs out of range.
    /// </summary>
    private static readonly string[][] talks =
    {
        new[] { "You climbed all this way for me?", "Then the door above is yours." },
        new[] { "I carried the first stone up here.", "Nobody remembers my name." },
        new[] { "The wind took my brother.", "Hold on when it blows." },
        new[] { "I count the climbers who fall.", "You are not one of them yet." },
        new[] { "Every hand that grabs leaves a mark.", "Mine are on every block." },
        new[] { "The top is not far now.", "Tell them we carried it." },
    };

    /// <summary>
    /// Must run before the first Loop.Frame after Loop.Begin, because Load looks the pending name
    /// up in this dictionary and only logs an error when it is missing. Assigning through the
    /// indexer means a second call replaces entries instead of throwing on duplicate keys.
    /// </summary>
    public static void Register()
    {
        Loop.scenes["Intro"] = Intro;
        Loop.scenes["Game Select"] = GameSelect;
        Loop.scenes["Game"] = Game;
        Loop.scenes["Carrier"] = Ending;
    }

    /// <summary>
    /// The parent is set before the position, so x and y are world coordinates even for a child:
    /// the position setter converts them into the parent's space. Every object lands on z = 0.
    /// </summary>
    private static GameObject Make(string name, float x, float y, Transform parent = null)
    {
        GameObject g = new GameObject(name);
        g.transform.parent = parent;
        g.transform.position = new Vector3(x, y, 0);
        return g;
    }

    private static SpriteRenderer Sprite(GameObject g, float width = 1, float height = 1)
    {
        SpriteRenderer sprite = g.AddComponent<SpriteRenderer>();
        sprite.sprite = blank;
        sprite.size = new Vector2(width, height);
        return sprite;
    }

    private static GameObject Zone(string name, float x, float y, float width, float height, Transform parent = null)
    {
        GameObject g = Make(name, x, y, parent);
        BoxCollider2D box = g.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = true;
        return g;
    }

    /// <summary>
    /// Reuses Zone for the box, then makes it solid. It adds a sprite of the same size, so what is
    /// drawn matches what collides, and a kinematic body, so the physics step never moves it. Layer
    /// defaults to 10; Ground passes 11. Blocks are always top-level objects.
    /// </summary>
    private static GameObject Block(string name, float x, float y, float width, float height, int layer = 10)
    {
        GameObject g = Zone(name, x, y, width, height);
        g.GetComponent<BoxCollider2D>().isTrigger = false;
        g.layer = layer;
        Sprite(g, width, height);
        g.AddComponent<Rigidbody2D>().isKinematic = true;
        return g;
    }

    /// <summary>
    /// The label starts at the parent's world position and is its child, so it sits on what it is
    /// attached to; parent must not be null because its position is read first.
    /// </summary>
    private static TextMeshProUGUI Text(string name, Transform parent, string text = "")
    {
        TextMeshProUGUI t = Make(name, parent.position.x, parent.position.y, parent).AddComponent<TextMeshProUGUI>();
        t.text = text;
        return t;
    }

    private static void Intro()
    {
        GameObject canvas = Make("Story Canvas", 0, -3);
        StoryDialogueManager story = Make("Story", 0, 0).AddComponent<StoryDialogueManager>();
        story.DisplayText = Text("Story Text", canvas.transform);
        story.TextCanvas = canvas;
        story.sentences = new[] { "Long ago the carriers climbed the tower.", "Six of them never came down.", "Climb, and hear what they carried." };
        Make("Scene Loader", 0, 0).AddComponent<SceneLoader>();
        GameObject planet = Make("Planet", 0, 0);
        Sprite(planet, 3, 3);
        // Set looks fields up by name, public or not, so a misspelt name makes it throw. Int
        // literals such as 360 go through Convert.ChangeType when the field is primitive, so they
        // also fit float fields.
        planet.AddComponent<Rotator>().Set("rotateDegrees", 360).Set("waitTime", 1).Set("rotateSpeed", 20);
        GameObject star = Make("Star", 4, 3);
        Sprite(star);
        star.AddComponent<ScalePulser>().Set("pulserTransform", star.transform).Set("pulseOutSpeed", 0.5f).Set("pulseBackSpeed", 0.5f).Set("maxScale", 1.5f);
        GameObject title = Make("Title Fade", 0, 2);
        title.AddComponent<InstantFadeOut>().Set("FadeText", Text("Title", title.transform, "CARRIERS"));
    }

    private static void GameSelect()
    {
        SceneLoader loader = Make("Scene Loader", 0, 0).AddComponent<SceneLoader>();
        Button quit = Make("Quit", 640, 240).AddComponent<Button>();
        quit.onClick.AddListener(quit.gameObject.AddComponent<QuitButton>().Quit);
        Button newGame = Make("New Game", 640, 360).AddComponent<Button>();
        NewGameButton newGameButton = newGame.gameObject.AddComponent<NewGameButton>();
        // Listeners run in the order added, so NewGame runs before LoadGame on each click.
        newGame.onClick.AddListener(newGameButton.NewGame);
        newGame.onClick.AddListener(loader.LoadGame);
        Button continueGame = Make("Continue", 640, 480).AddComponent<Button>();
        continueGame.gameObject.AddComponent<ContinueButton>();
        continueGame.onClick.AddListener(loader.LoadGame);
        Image select = Make("Select", 540, 480).AddComponent<Image>();
        Make("Button Selector", 0, 0).AddComponent<ButtonSelector>().Set("buttons", new[] { quit, newGame, continueGame }).Set("selectImage", select);
    }

    private static void Game()
    {
        Make("Scene Loader", 0, 0).AddComponent<SceneLoader>();
        GameObject camera = Make("Main Camera", 0, 1);
        camera.tag = "MainCamera";
        // Puts the camera at z = -10, behind the sprites on z = 0, matching the z of the camPos
        // values given to the camera triggers below.
        camera.transform.localPosition.z = -10;
        camera.AddComponent<Camera>();
        FollowPlayer follow = camera.AddComponent<FollowPlayer>();
        // The darkness is a child of the camera at its position, so it moves with it.
        Sprite(Make("Darkness", 0, 1, camera.transform), 18, 10).gameObject.AddComponent<DarknessFilter>();

        // Start Block spans x -1 to 1 and y -1 to -0.5, resting on Ground. Ground is 90 wide
        // around x = 30 and 1 high around y = -1.5, so its top is y = -1 from x = -15 to 75.
        Block("Start Block", 0, -0.75f, 2, 0.5f);
        Block("Ground", 30, -1.5f, 90, 1, 11);
        Block("Wall", -11, 3, 1, 8);
        // The door spans y -1 to 2, so the hinge at (-8, -1) is its bottom edge; as the door's
        // child it moves with it.
        GameObject door = Block("Door", -8, 0.5f, 0.5f, 3);
        door.AddComponent<SwingingDoor>().Set("hinge", Make("Hinge", -8, -1, door.transform).transform).Set("openSpeed", 60).Set("closeSpeed", -60).Set("openAngle", 90);
        // The platform starts where its block is built and travels 3 units up, to y = 2.25.
        Block("Platform", -4.5f, -0.75f, 2, 0.5f).AddComponent<Alternator>().Set("startingPos", new Vector3(-4.5f, -0.75f, 0)).Set("endingPos", new Vector3(-4.5f, 2.25f, 0)).Set("speed", 1).Set("waitTime", 2);

        // Carriers stand at x = 4 + 4i, from 4 to 24. Each gets the door, though only carrier 0
        // puts it in postObject.
        Carrier[] carriers = new Carrier[6];
        for (int i = 0; i < 6; i++)
        {
            carriers[i] = Carrier(i, 4 + 4 * i, door);
        }
        DialogueRepeater repeater = Zone("Repeater", 28, 2, 2, 8).AddComponent<DialogueRepeater>();
        repeater.TextCanvas = Make("Repeater Canvas", 28, 4, repeater.transform);
        repeater.DisplayText = Text("Repeater Text", repeater.TextCanvas.transform);
        repeater.sentences = new[] { "Keep climbing.", "The carriers are watching.", "Do not look down." };
        GameObject wind = Zone("Wind", 33, 4, 4, 6);
        // The wind box spans x 31 to 35 and y 1 to 7.
        wind.AddComponent<WindArea>().Set("maxWindForce", 300).Set("minWindForce", -300).Set("windChangeSpeed", 300).Set("windStallTime", 2).Set("alternator", true);
        // The start zone covers x -12 to 5 and the follow zone x 15 to 35.
        Zone("Camera Start", -3.5f, 2, 17, 10).AddComponent<CameraTrigger>().Set("camPos", new Vector3(0, 1, -10));
        Zone("Camera Follow", 25, 2, 20, 10).AddComponent<CameraTrigger>().Set("follow", true).Set("camPos", new Vector3(0, 0, -10));
        Zone("End Zone", 44, 2, 2, 8).AddComponent<TerminationStarter>();
        // Fake Block has a sprite but no collider, so nothing in it stops a body.
        Sprite(Make("Fake Block", 6, 2), 2, 2).gameObject.AddComponent<FakeBlock>();
        Sprite(Zone("Hidden Ledge", 10, 3, 1, 1)).gameObject.AddComponent<ProximityShow>().Set("distance", 3);
        GameObject popper = Zone("Popper", 14, 2, 1, 1);
        popper.AddComponent<Popper>().Set("animator", Make("Popper Flower", 14, 2, popper.transform).AddComponent<Animator>());
        GameObject light = Make("Light", 20, 4);
        light.AddComponent<Pulse>().Set("light", light.AddComponent<Light>()).Set("maxWaitTime", 3);
        GameObject secret = Make("Secret", 2, 3);
        Sprite(secret).enabled = false;
        secret.AddComponent<enabledOnPlay>().Set("enableObject", secret.GetComponent<SpriteRenderer>());
        GameObject drag = Make("Drag Me", -2, 3);
        Sprite(drag, 0.5f, 0.5f);
        // The trigger circle lets Loop's MouseDrag pick this object under the pointer; its radius
        // stays at the default 0.5, wider than the 0.5 by 0.5 sprite.
        drag.AddComponent<CircleCollider2D>().isTrigger = true;
        drag.AddComponent<GoToMouseOnDrag>().Set("dragPoint", Make("Drag Point", -2, 3, drag.transform));

        // Made after the carriers so that one GameStatus can be handed to all six. GameStatus and
        // Launcher later refer to each other, so both exist before either Set.
        GameStatus status = Make("Game Status", 0, 0).AddComponent<GameStatus>();
        foreach (Carrier carrier in carriers)
        {
            carrier.Set("gameStatus", status);
        }
        GameObject player = Make("Player", 0, 0);
        player.tag = "player";
        Sprite(player);
        // The body is not kinematic, so the physics step moves it under gravity. Its circle of
        // radius 0.5 at y = 0 only touches Start Block's top at y = -0.5, which the strict
        // distance test in Touches does not count. Any fall pushes it into the block, so the step
        // is rolled back and the player rests at y = 0.
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<CircleCollider2D>();
        Launcher launcher = player.AddComponent<Launcher>();
        GameObject head = Make("Head", 0, 0, player.transform);
        Sprite(head, 0.6f, 0.6f);
        Grabber left = Arm("Left Arm", -1, launcher);
        Grabber right = Arm("Right Arm", 1, launcher);

        GameObject aim = Make("Aim Slider", 0, 1);
        aim.AddComponent<Slider>();
        HitSlider hitSlider = aim.AddComponent<HitSlider>().Set("player", player).Set("maxSpot", Make("Max Spot", 0, 2, aim.transform)).Set("rotateSpeed", 90);

        // Wired last because it needs the status, hit slider, head and both arms. realHand and
        // realHand1 are the hand objects held by each Grabber. The joints are the HingeJoint2D on
        // each arm, not the disabled ones on the hands. Left and right fold angles, motor speeds
        // and return angles mirror each other in sign.
        launcher.Set("player", player).Set("gameStatus", status).Set("hitSlider", hitSlider).Set("head", head)
            .Set("hand", left).Set("realHand", left.hand).Set("hand1", right).Set("realHand1", right.hand)
            .Set("leftArmJoint", left.GetComponent<HingeJoint2D>()).Set("rightArmJoint", right.GetComponent<HingeJoint2D>())
            .Set("torqueMultipler", 20000).Set("latchedGrabRadius", 0.4f)
            .Set("leftArmFoldMinAngle", -90).Set("leftArmFoldMaxAngle", -60).Set("rightArmFoldMinAngle", 60).Set("rightArmFoldMaxAngle", 90)
            .Set("leftMotorSpeed", -100).Set("rightMotorSpeed", 100).Set("leftReturnAngle", 1).Set("rightReturnAngle", -1);
        follow.Set("player", launcher);
        status.Set("launcher", launcher);

        AudioSource windSound = Make("Wind Sound", 33, 2).AddComponent<AudioSource>();
        IncreaseVolumeWithHeight volume = windSound.gameObject.AddComponent<IncreaseVolumeWithHeight>().Set("player", launcher).Set("audioSource", windSound).Set("minHeight", -1).Set("maxHeight", 10);
        Make("Audio Manager", 0, 0).AddComponent<AudioManager>().Set("audioSource", windSound).Set("windClip", new AudioClip { name = "wind" });
        GameObject menu = Make("Pause Menu", 0, 0);
        // The menu starts inactive, so it and every child below are skipped by Loop's Start,
        // Update, Find and trigger checks until something activates it.
        menu.SetActive(false);
        Slider slider = Make("Volume", 0, 0, menu.transform).AddComponent<Slider>();
        VolumeSlider volumeSlider = slider.gameObject.AddComponent<VolumeSlider>().Set("iVWH", volume);
        // The value the slider passes is ignored; SetVolume is called with no argument.
        slider.onValueChanged.AddListener(v => volumeSlider.SetVolume());
        Button quit = Make("Quit", 0, -1, menu.transform).AddComponent<Button>();
        quit.onClick.AddListener(quit.gameObject.AddComponent<QuitButton>().Quit);
        Make("UI Manager", 0, 0).AddComponent<UIManager>().Set("Menu", menu).Set("jumpsText", Text("Jumps", menu.transform)).Set("fallsText", Text("Falls", menu.transform));
        ControlDebug controls = Make("Control Debug", 0, 0).AddComponent<ControlDebug>();
        foreach (string key in new[] { "z", "x", "c", "space", "left", "right" })
        {
            Image image = Make("Key " + key, 0, 0, controls.transform).AddComponent<Image>();
            image.enabled = false;
            // Set uses the key name as the field name, so ControlDebug needs a field for each of
            // these six names or Set throws; every image starts disabled.
            controls.Set(key, image);
        }
    }

    private static Carrier Carrier(int i, float x, GameObject door)
    {
        // Each carrier is a root with a sprite and an Animator, an inactive body child at the same
        // spot, a dialogue child at y = 1 with its canvas at 1.5, and a trigger zone.
        GameObject c = Make("Carrier " + i, x, -0.5f);
        Sprite(c);
        c.AddComponent<Animator>();
        GameObject body = Make("Carrier " + i + " Body", x, -0.5f, c.transform);
        Sprite(body);
        body.SetActive(false);
        DialogueManager talk = Make("Carrier " + i + " Dialogue", x, 1, c.transform).AddComponent<DialogueManager>();
        talk.TextCanvas = Make("Carrier " + i + " Canvas", x, 1.5f, talk.transform);
        talk.DisplayText = Text("Carrier " + i + " Text", talk.TextCanvas.transform);
        talk.sentences = talks[i];
        // Carrier 0 posts "carrier0" with itself and the door; every other carrier posts
        // "carrier1" with only itself.
        talk.Set("post", i == 0 ? "carrier0" : "carrier1").Set("postObject", i == 0 ? new[] { c, door } : new[] { c });
        // The zone is 3 wide and 8 high around (x, 2), spanning y -2 to 6. With carriers 4 apart,
        // neighbouring zones leave a 1 unit gap.
        Zone("Carrier " + i + " Zone", x, 2, 3, 8, c.transform).AddComponent<EventTrigger>().Set("dialogueManager", talk);
        return c.AddComponent<Carrier>().Set("body", body).Set("cInt", i);
    }

    private static Grabber Arm(string name, int side, Launcher launcher)
    {
        // These world positions are taken while the player is still at the origin, so they equal
        // the offsets from its center; side -1 and 1 mirror them.
        GameObject arm = Make(name, 0.25f * side, -0.2f, launcher.transform);
        Sprite(arm, 0.4f, 0.2f);
        // This circle overlaps the player's own, but Loop's physics step tests only the moving
        // body's own colliders and leaves out its own tree. So arm circles neither stop the player
        // nor get stopped.
        arm.AddComponent<Rigidbody2D>().isKinematic = true;
        arm.AddComponent<CircleCollider2D>().radius = 0.15f;
        arm.AddComponent<HingeJoint2D>();
        GameObject hand = Make(name + " Hand", 0.45f * side, -0.45f, arm.transform);
        // Both hand joints start disabled and are handed to the Grabber as grabJoint and
        // grabFixedJoint.
        hand.AddComponent<HingeJoint2D>().enabled = false;
        hand.AddComponent<FixedJoint2D>().enabled = false;
        return arm.AddComponent<Grabber>().Set("jumper", launcher).Set("hand", hand).Set("grabTarget", Make(name + " Target", 0.6f * side, -0.6f, arm.transform))
            .Set("defaultPos", new Vector2(0.2f * side, -0.25f)).Set("grabJoint", hand.GetComponent<HingeJoint2D>()).Set("grabFixedJoint", hand.GetComponent<FixedJoint2D>())
            .Set("ArmClosed", new Sprite { name = "arm closed" }).Set("ArmOpen", new Sprite { name = "arm open" });
    }

    private static void Ending()
    {
        // Both endings share the origin and an 8 by 4 size, and their blank sprites are replaced
        // by named ones. DemoTerminator on the 18 by 10 screen gets both.
        SpriteRenderer good = Sprite(Make("Good Ending", 0, 0), 8, 4);
        good.sprite = new Sprite { name = "six carriers heard" };
        SpriteRenderer bad = Sprite(Make("Bad Ending", 0, 0), 8, 4);
        bad.sprite = new Sprite { name = "carriers left unheard" };
        GameObject screen = Make("Screen", 0, 0);
        Sprite(screen, 18, 10);
        screen.AddComponent<DemoTerminator>().Set("fadeInSpeed", 0.5f).Set("fadeOutSpeed", 0.5f).Set("goodSprite", good).Set("badSprite", bad);
    }
}
