/*
 * Builds every scene of the build list in code, one static method per scene, and registers them
 * with Engine by position, so Names[i] loads through the i-th method. The Make helpers create a
 * GameObject with its components, parent it while keeping local values, then set its local
 * position; MakeUI puts a RectTransform first. Each scene method creates its objects, sets the
 * script fields, and wires buttons and events through persistent listeners. Objects passed to
 * Engine.Prefab leave the scene and act only as templates.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The build list, each scene built in code in its plainest form: only the objects, components and
/// field values that the scripts read.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// This order must match the builds array in Register, because Zip pairs the two by position.
    /// Game looks scenes up by these strings, and the nextScene fields below use them too.
    /// </summary>
    public static readonly string[] Names =
    {
        "Scenes/MainMenu", "Scenes/PongScene", "Scenes/PlatformerScene", "Scenes/TextAdventureScene",
        "Scenes/FightScene", "Scenes/ShooterScene", "Scenes/ChaseScene", "Scenes/AdventureScene"
    };

    internal static void Register()
    {
        Action[] builds = { MainMenu, PongScene, PlatformerScene, TextAdventureScene, FightScene, ShooterScene, ChaseScene, AdventureScene };
        // Clearing first lets Register run for each new Game without duplicating entries.
        Engine.buildList.Clear();
        Engine.buildList.AddRange(Names.Zip(builds, (name, build) => (name, build)));
    }

    /// <summary>
    /// SetParent with false keeps local values, so the position set next is relative to the parent,
    /// or is the world position when the parent is null.
    /// </summary>
    static GameObject Make(string name, Vector3 position, Transform parent, params Type[] components)
    {
        var go = new GameObject(name, components);
        go.transform.SetParent(parent, false);
        go.transform.localPosition = position;
        return go;
    }

    static GameObject Make(string name, Vector3 position, params Type[] components)
    {
        return Make(name, position, null, components);
    }

    /// <summary>
    /// Putting RectTransform first makes the object's transform a RectTransform, which the casts in
    /// FightScene and AdventureScene rely on. The Vector2 position gets a z of 0.
    /// </summary>
    static GameObject MakeUI(string name, Vector2 position, Transform parent, params Type[] components)
    {
        return Make(name, position, parent, components.Prepend(typeof(RectTransform)).ToArray());
    }

    static TextMeshProUGUI MakeText(string name, Vector2 position, Transform parent, string text)
    {
        var label = MakeUI(name, position, parent, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
        label.text = text;
        return label;
    }

    static void MakeButton(string name, Vector2 position, Transform parent, UnityAction onClick)
    {
        // A persistent listener survives Engine's cloning, which keeps only persistent listeners.
        // Game's click command runs it through onClick.Invoke.
        MakeUI(name, position, parent, typeof(Button)).GetComponent<Button>().onClick.persistent.Add(onClick);
    }

    static void MainMenu()
    {
        var canvas = MakeUI("Canvas", Vector2.zero, null, typeof(Canvas), typeof(UI_Scaler)).transform;
        // This gives eight offsets, as many as the build list has scenes.
        canvas.GetComponent<UI_Scaler>().scaleOffsets = new[] { 0.8f, 1, 1, 1, 1, 1, 1, 1 };
        var main = MakeUI("MainPanel", Vector2.zero, canvas);
        MakeText("Title", new Vector2(0, 300), main.transform, "Eight Small Games");
        MakeText("Prompt", Vector2.zero, main.transform, "Press Return to play, C for credits").gameObject.AddComponent<BlinkingText>();
        var app = Make("Application", Vector3.zero, typeof(ApplicationControl)).GetComponent<ApplicationControl>();
        MakeButton("Quit", new Vector2(0, -300), main.transform, app.Quit);
        var credits = MakeUI("CreditsPanel", Vector2.zero, canvas);
        // The credits panel starts inactive. The MainMenu script below receives both panels and
        // the three keys.
        credits.SetActive(false);
        MakeText("Credits", Vector2.zero, credits.transform, "Made by the game developers. Escape to go back");
        var menu = Make("MainMenu", Vector3.zero, typeof(MainMenu)).GetComponent<MainMenu>();
        menu.playKey = KeyCode.Return;
        menu.creditsKey = KeyCode.C;
        menu.backKey = KeyCode.Escape;
        menu.mainPanel = main;
        menu.creditsPanel = credits;
    }

    static void PongScene()
    {
        var game = Make("PongGame", Vector3.zero, typeof(PongGame)).GetComponent<PongGame>();
        game.nextScene = "Scenes/PlatformerScene";
        game.playerStartPos = new Vector2(-9, 0);
        game.enemyStartPos = new Vector2(9, 0);
        // The paddles are prefabs, so they get no messages and Shown never lists them. Both
        // paddles carry the "Player" tag, and only isPlayer tells them apart.
        game.playerPaddle = PaddlePrefab("PlayerPaddle", true);
        game.enemyPaddle = PaddlePrefab("EnemyPaddle", false);
        // Two keys at value 1 make the enemy paddle's curve hold 1 from time 0 to 5.
        game.enemyPaddle.GetComponent<Paddle>().animationCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(5, 1));
        // The serve's force of 25 over this mass makes a ball speed of 10.
        game.ball = Engine.Prefab(Make("Ball", Vector3.zero, typeof(Ball), typeof(AudioSource), typeof(AudioSource), typeof(Rigidbody2D), typeof(CircleCollider2D)));
        game.ball.tag = "Ball";
        game.ball.GetComponent<Rigidbody2D>().gravityScale = 0;
        game.ball.GetComponent<Rigidbody2D>().mass = 0.05f;
        game.ball.GetComponent<CircleCollider2D>().radius = 0.25f;
        game.ball.GetComponent<CircleCollider2D>().sharedMaterial = new PhysicsMaterial2D { bounciness = 1 };
        game.CutsceneTimeline = Engine.Prefab(Make("CutsceneTimeline", Vector3.zero));
        foreach (int side in new[] { -1, 1 })
        {
            // Walls at y = ±6.5 with height 1 leave open play between y = -6 and 6. The goals at x
            // = ±11 are triggers 14 high; the left goal gets wallID 0 and the right one gets 1.
            Make(side < 0 ? "BottomWall" : "TopWall", new Vector3(0, 6.5f * side, 0), typeof(BoxCollider2D)).GetComponent<BoxCollider2D>().size = new Vector2(24, 1);
            var goal = Make(side < 0 ? "PlayerGoal" : "EnemyGoal", new Vector3(11 * side, 0, 0), typeof(Wall), typeof(AudioSource), typeof(BoxCollider2D));
            goal.GetComponent<Wall>().wallID = side < 0 ? 0 : 1;
            goal.GetComponent<BoxCollider2D>().size = new Vector2(1, 14);
            goal.GetComponent<BoxCollider2D>().isTrigger = true;
        }
        game.UI = MakeUI("UI", Vector2.zero, null, typeof(Canvas));
        game.playerScoreText = MakeText("PlayerScore", new Vector2(-200, 400), game.UI.transform, "0");
        game.emenyScoreText = MakeText("EnemyScore", new Vector2(200, 400), game.UI.transform, "0");
    }

    static GameObject PaddlePrefab(string name, bool isPlayer)
    {
        var paddle = Engine.Prefab(Make(name, Vector3.zero, typeof(Paddle), typeof(Rigidbody2D), typeof(BoxCollider2D)));
        paddle.tag = "Player";
        paddle.GetComponent<Paddle>().isPlayer = isPlayer;
        paddle.GetComponent<Rigidbody2D>().isKinematic = true;
        paddle.GetComponent<BoxCollider2D>().size = new Vector2(0.5f, 2);
        return paddle;
    }

    static void PlatformerScene()
    {
        // The hazard starts at (-6, 1), with startPosition set to match. Being kinematic, it is
        // not moved by gravity or forces, and as a trigger it reports overlaps instead of
        // blocking.
        var hazard = Make("PaddleEnemy", new Vector3(-6, 1, 0), typeof(PaddleEnemy), typeof(Rigidbody2D), typeof(BoxCollider2D));
        hazard.GetComponent<PaddleEnemy>().startPosition = new Vector2(-6, 1);
        hazard.GetComponent<PaddleEnemy>().speed = 2;
        hazard.GetComponent<Rigidbody2D>().isKinematic = true;
        hazard.GetComponent<BoxCollider2D>().size = new Vector2(1, 3);
        hazard.GetComponent<BoxCollider2D>().isTrigger = true;
        // Mario is a prefab placed at (0, 1). The SuperMarioGame script on the camera receives it
        // as MarioObject and the hazard as PaddleEnemy.
        var mario = Engine.Prefab(Make("Mario", new Vector3(0, 1, 0), typeof(Mario), typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(AudioSource), typeof(AudioSource), typeof(SpriteRenderer)));
        mario.tag = "Player";
        mario.GetComponent<Mario>().maxSpeed = 5;
        // Four times gravity keeps a held jump a few units high.
        mario.GetComponent<Rigidbody2D>().gravityScale = 4;
        mario.GetComponent<Mario>().xBound = -3;
        mario.GetComponent<Mario>().texture = new Texture2D(1, 1) { name = "Runner" };
        var camera = Make("MainCamera", new Vector3(0, 2, -10), typeof(Camera), typeof(SuperMarioGame), typeof(FollowCamera));
        camera.tag = "MainCamera";
        camera.GetComponent<SuperMarioGame>().MarioObject = mario;
        camera.GetComponent<SuperMarioGame>().PaddleEnemy = hazard;
        // Solid ground from -5 to 10 and from 13 to 30, with a gap to fall through between.
        Make("Ground", new Vector3(2.5f, -0.5f, 0), typeof(BoxCollider2D)).GetComponent<BoxCollider2D>().size = new Vector2(15, 1);
        Make("FarGround", new Vector3(21.5f, -0.5f, 0), typeof(BoxCollider2D)).GetComponent<BoxCollider2D>().size = new Vector2(17, 1);
        // The finish trigger spans x 27.5 to 28.5 and y -1 to 5, near the far ground's end at 30.
        var finish = Make("FinishLine", new Vector3(28, 2, 0), typeof(FinishLine), typeof(BoxCollider2D));
        finish.GetComponent<FinishLine>().nextScene = "Scenes/TextAdventureScene";
        finish.GetComponent<BoxCollider2D>().size = new Vector2(1, 6);
        finish.GetComponent<BoxCollider2D>().isTrigger = true;
    }

    static void TextAdventureScene()
    {
        var root = Make("Cave", Vector3.zero, typeof(TextAdventure_Item), typeof(TextAdventure_Controller));
        // Splitting an empty string gives the root one empty input.
        Story(root, "", "You wake in a dark cave. Paths lead north and east.").helpMessageForNextAction = "Try: north";
        // Items nest by transform: North and East sit under the cave, and the boat sits under
        // North.
        var north = Make("North", Vector3.zero, root.transform, typeof(TextAdventure_Item));
        Story(north, "north,go north", "A cold river blocks the way. A boat lies on the bank.").helpMessageForNextAction = "Try: take boat";
        // Only the boat is marked as an end, and only East gets an image.
        Story(Make("Boat", Vector3.zero, north.transform, typeof(TextAdventure_Item)), "take boat,boat", "You row across into daylight. The end.").isEnd = true;
        var east = Story(Make("East", Vector3.zero, root.transform, typeof(TextAdventure_Item)), "east,go east", "A wall with a map painted on it.");
        east.image = new Sprite { name = "Map" };
        var canvas = MakeUI("Canvas", Vector2.zero, null, typeof(Canvas)).transform;
        var controller = root.GetComponent<TextAdventure_Controller>();
        controller.displayText = MakeText("Story", new Vector2(0, 200), canvas, "");
        controller.displayImage = MakeUI("Picture", new Vector2(0, -100), canvas, typeof(Image)).GetComponent<Image>();
        controller.inputField = MakeUI("Input", new Vector2(0, -400), canvas, typeof(TMP_InputField)).GetComponent<TMP_InputField>();
        // Submitting the input field passes its text to the controller's Submit through a
        // persistent listener.
        controller.inputField.onSubmit.persistent.Add(new UnityAction<string>(controller.Submit));
        controller.nextScene = "Scenes/FightScene";
    }

    static TextAdventure_Item Story(GameObject go, string inputs, string content)
    {
        var item = go.GetComponent<TextAdventure_Item>();
        // Inputs are split at commas with no trimming, so "north,go north" gives exactly "north"
        // and "go north".
        item.inputs = inputs.Split(',');
        item.content = content;
        return item;
    }

    static void FightScene()
    {
        var canvas = MakeUI("Canvas", Vector2.zero, null, typeof(Canvas)).transform;
        var intro = Make("StartSequence", Vector3.zero, typeof(MK_StartSequnce), typeof(AudioSource)).GetComponent<MK_StartSequnce>();
        // These casts work because MakeUI gave the objects RectTransforms. The Fight image starts
        // inactive.
        intro.round = (RectTransform)MakeText("Round", Vector2.zero, canvas, "Round 1").transform;
        intro.fight = (RectTransform)MakeUI("Fight", Vector2.zero, canvas, typeof(Image)).transform;
        intro.fight.gameObject.SetActive(false);
        intro.fightImage = intro.fight.GetComponent<Image>();
        intro.source = intro.GetComponent<AudioSource>();
        intro.texture = new Texture2D(1, 1) { name = "FightSign" };
        var sound = Make("SoundManager", Vector3.zero, typeof(MK_SoundManager), typeof(AudioSource)).GetComponent<MK_SoundManager>();
        sound.source = sound.GetComponent<AudioSource>();
        // The sound bank is made of five clips, named and ordered as listed.
        sound.bank = new[] { "swing", "punch hit", "kick hit", "player hurt", "enemy punch" }.Select(n => new AudioClip { name = n }).ToArray();
        var player = Make("Player", new Vector3(-3, 0, 0), typeof(MortalKombat_Controller), typeof(SpriteRenderer)).GetComponent<MortalKombat_Controller>();
        var opponent = Make("Opponent", new Vector3(3, 0, 0), typeof(MK_AI), typeof(SpriteRenderer)).GetComponent<MK_AI>();
        player.rend = player.GetComponent<SpriteRenderer>();
        player.texture = new Texture2D(1, 1) { name = "Fighter" };
        // Each fighter points at the other: the player's line is the opponent's object, and the
        // opponent's player is the player's object.
        player.line = opponent.gameObject;
        player.healthSlide = MakeUI("PlayerHealth", new Vector2(-500, 450), canvas, typeof(Slider)).GetComponent<Slider>();
        opponent.rend = opponent.GetComponent<SpriteRenderer>();
        opponent.texture = new Texture2D(1, 1) { name = "Opponent" };
        opponent.player = player.gameObject;
        opponent.healthSlide = MakeUI("OpponentHealth", new Vector2(500, 450), canvas, typeof(Slider)).GetComponent<Slider>();
        // The end panel starts inactive, and Game's click command finds only active buttons, so
        // End can be clicked only after something activates the panel.
        opponent.endPanel = MakeUI("EndPanel", Vector2.zero, canvas, typeof(End_Control));
        opponent.endPanel.SetActive(false);
        MakeButton("End", Vector2.zero, opponent.endPanel.transform, opponent.endPanel.GetComponent<End_Control>().End);
        opponent.controlsText = MakeText("ControlsText", new Vector2(0, -450), canvas, "Release Space punch, LeftControl kick, LeftAlt block; A D move").gameObject;
        // ShooterScene gives its controls text the same lifetime of 8.
        opponent.controlsText.AddComponent<ControlsText>().lifetime = 8;
    }

    static void ShooterScene()
    {
        // Gravity is off on the player's body. The camera is its child at local height 0.6, so it
        // sits at world height 1.6.
        var player = Make("Player", new Vector3(0, 1, 0), typeof(Controller_Wolfenstein), typeof(Rigidbody), typeof(BoxCollider), typeof(AudioSource));
        player.GetComponent<Rigidbody>().useGravity = false;
        player.GetComponent<BoxCollider>().size = new Vector3(1, 2, 1);
        Make("MainCamera", new Vector3(0, 0.6f, 0), player.transform, typeof(Camera)).tag = "MainCamera";
        // The guard's collider center is raised by 1, so the 2-high box spans y 0 to 2.
        var guard = Make("Guard", new Vector3(0, 0, 12), typeof(Wolf_AI), typeof(NavMeshAgent), typeof(AudioSource), typeof(AudioSource), typeof(BoxCollider));
        guard.tag = "AI";
        guard.GetComponent<BoxCollider>().center = new Vector3(0, 1, 0);
        guard.GetComponent<BoxCollider>().size = new Vector3(1, 2, 1);
        var ai = guard.GetComponent<Wolf_AI>();
        ai.player = player;
        ai.texture = new Texture2D(1, 1) { name = "Guard" };
        ai.rend = Make("GuardSprite", new Vector3(0, 1, 0), guard.transform, typeof(SpriteRenderer), typeof(Billboard)).GetComponent<SpriteRenderer>();
        // The waypoints are bare transforms. The first is the guard's own start, the next is 4
        // along x, and the last is 4 further along z.
        ai.waypionts = new[] { new Vector3(0, 0, 12), new Vector3(4, 0, 12), new Vector3(4, 0, 16) }
            .Select((p, i) => Make("Waypoint" + i, p).transform).ToArray();
        // The pillar stands between the player's start and the guard's patrol.
        Make("Pillar", new Vector3(0, 1, 6), typeof(BoxCollider)).GetComponent<BoxCollider>().size = new Vector3(1, 2, 1);
        Make("EastWall", new Vector3(8, 1, 0), typeof(BoxCollider)).GetComponent<BoxCollider>().size = new Vector3(0.5f, 2, 40);
        // The door is a 2-unit trigger at x = -5. Its panel is a separate solid box at x = -6.5,
        // not a child of the door.
        var door = Make("Door", new Vector3(-5, 1, 0), typeof(Wolf_Door), typeof(AudioSource), typeof(BoxCollider));
        door.GetComponent<BoxCollider>().size = new Vector3(2, 2, 2);
        door.GetComponent<BoxCollider>().isTrigger = true;
        door.GetComponent<Wolf_Door>().player = player;
        door.GetComponent<Wolf_Door>().doorModel = Make("DoorPanel", new Vector3(-6.5f, 1, 0), typeof(BoxCollider));
        var canvas = MakeUI("Canvas", Vector2.zero, null, typeof(Canvas)).transform;
        MakeText("ControlsText", new Vector2(0, -450), canvas, "W S walk, A D turn, Space shoots").gameObject.AddComponent<ControlsText>().lifetime = 8;
    }

    static void ChaseScene()
    {
        var bobby = Make("Bobby", Vector3.zero, typeof(Bobby_Controller), typeof(Rigidbody), typeof(AudioSource), typeof(Animator), typeof(BoxCollider));
        bobby.tag = "Player";
        bobby.GetComponent<Rigidbody>().useGravity = false;
        bobby.GetComponent<BoxCollider>().center = new Vector3(0, 1, 0);
        // The controller is handed Bobby's own Rigidbody and Animator. Gravity is off and the
        // collider is raised 1 unit.
        bobby.GetComponent<Bobby_Controller>().rb = bobby.GetComponent<Rigidbody>();
        bobby.GetComponent<Bobby_Controller>().anim = bobby.GetComponent<Animator>();
        // The camera starts 3 up and 5 behind Bobby and is given Bobby's transform as its target.
        var camera = Make("MainCamera", new Vector3(0, 3, -5), typeof(Camera), typeof(SmoothFollow));
        camera.tag = "MainCamera";
        camera.GetComponent<SmoothFollow>().target = bobby.transform;
        // The chaser starts 8 ahead along z. Its collider is a trigger, so meeting Bobby reports
        // an overlap rather than a collision.
        var chaser = Make("Chaser", new Vector3(0, 0, 8), typeof(Silent_AI), typeof(NavMeshAgent), typeof(AudioSource), typeof(BoxCollider));
        chaser.GetComponent<BoxCollider>().center = new Vector3(0, 1, 0);
        chaser.GetComponent<BoxCollider>().isTrigger = true;
        chaser.GetComponent<Silent_AI>().player = bobby.transform;
        chaser.GetComponent<Silent_AI>().nextScene = "Scenes/AdventureScene";
    }

    static void AdventureScene()
    {
        // Only this scene has an EventSystem object.
        Make("EventSystem", Vector3.zero, typeof(EventSystem));
        // The ground is 40 by 40, with its top at y = 0.
        Make("Ground", new Vector3(0, -0.5f, 0), typeof(BoxCollider)).GetComponent<BoxCollider>().size = new Vector3(40, 1, 40);
        var rig = Make("CameraRig", Vector3.zero, typeof(Camera_Controller)).GetComponent<Camera_Controller>();
        rig.tiltCenter = Make("TiltCenter", Vector3.zero, rig.transform).transform;
        rig.tiltCenter.localRotation = Quaternion.Euler(60, 0, 0);
        // CamCenter sits 12 back along the tilt center's local z. The 60° tilt about x then puts
        // it at about (0, 10.39, -6): 12·sin 60° up and 12·cos 60° back.
        rig.camCenter = Make("CamCenter", new Vector3(0, 0, -12), rig.tiltCenter).transform;
        var camera = Make("MainCamera", Vector3.zero, rig.camCenter, typeof(Camera));
        camera.tag = "MainCamera";
        var player = Make("Player", Vector3.zero, typeof(Player_Controller), typeof(NavMeshAgent), typeof(Animator)).GetComponent<Player_Controller>();
        player.anim = player.GetComponent<Animator>();
        player.mainCam = camera.GetComponent<Camera>();
        // The Sage's 2-high box is raised 1. Its interact point at local z -1.5 lies at (4, 0,
        // 2.5) in the world.
        var sage = Make("Sage", new Vector3(4, 0, 4), typeof(Interact_Object), typeof(BoxCollider)).GetComponent<Interact_Object>();
        sage.GetComponent<BoxCollider>().center = new Vector3(0, 1, 0);
        sage.GetComponent<BoxCollider>().size = new Vector3(1, 2, 1);
        sage.interactPoint = Make("InteractPoint", new Vector3(0, 0, -1.5f), sage.transform).transform;
        // The interact event calls StartConversation through a persistent listener.
        sage.interactEvent.persistent.Add(new UnityAction(sage.StartConversation));
        // Back under the root has no option two levels up, so it closes the box.
        sage.converstaion = Speech(sage.transform, "Hello", "Sage", "Welcome, traveller. What brings you here?");
        // In the tree, Hello (spoken by the Sage) has three options: the boat question, Back and
        // Exit. The boat question has a Back of its own.
        var boat = Speech(sage.converstaion.transform, "Ask about the boat", "", "It floats by the shore. Anything else?");
        Speech(boat.transform, "Back", "", "");
        Speech(sage.converstaion.transform, "Back", "", "");
        Speech(sage.converstaion.transform, "Exit", "", "");
        var canvas = MakeUI("Canvas", Vector2.zero, null, typeof(Canvas)).transform;
        var talk = Make("Conversation", Vector3.zero, typeof(ConversationSystem)).GetComponent<ConversationSystem>();
        talk.panel = (RectTransform)MakeUI("Panel", new Vector2(0, 350), canvas).transform;
        talk.buttonsCenter = MakeUI("Buttons", new Vector2(0, -100), talk.panel).transform;
        talk.text = MakeText("Text", new Vector2(0, 100), talk.panel, "");
        talk.nameText = MakeText("Name", new Vector2(0, 200), talk.panel, "");
        // The text curve rises linearly from 0 at time 0 to 1 at time 1.
        talk.textAnimationCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
        // The option button gets its Label child before Engine.Prefab runs. Prefab marks children
        // too, so a label added afterwards would stay in the scene's object list.
        talk.buttionOptionPrefab = MakeUI("OptionButton", Vector2.zero, null, typeof(Button), typeof(Speech_Button));
        MakeText("Label", Vector2.zero, talk.buttionOptionPrefab.transform, "");
        Engine.Prefab(talk.buttionOptionPrefab);
        // The hull has a Rigidbody and two Floater children at local x -1 and 1, each with
        // floatPower 3.
        var hull = Make("Boat", new Vector3(10, 0.5f, 0), typeof(Rigidbody));
        foreach (int side in new[] { -1, 1 })
        {
            Make("Floater", new Vector3(side, 0, 0), hull.transform, typeof(Floater)).GetComponent<Floater>().floatPower = 3;
        }
    }

    static Speech_Option Speech(Transform parent, string name, string speakerName, string content)
    {
        // The option's GameObject takes the given name. speakerName and content may be empty, as
        // for Back and Exit.
        var option = Make(name, Vector3.zero, parent, typeof(Speech_Option)).GetComponent<Speech_Option>();
        option.speakerName = speakerName;
        option.content = content;
        return option;
    }
}
