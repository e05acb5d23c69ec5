/*
 * Runs the game from text: Register gives the engine a builder for each scene, Load builds the
 * main menu, and each line from standard input is turned by Run into held axes, one-frame presses
 * and a number of engine frames, after which State prints one summary line. Scenes keeps static
 * references to the objects its builders create, so Run, State and the tests can reach them.
 * Register has to come before the first Load, because Load looks the scene's builder up by name.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

Scenes.Register();
Engine.Load("MainMenu");
string line;
// ReadLine gives null at end of input, which ends the loop; an empty line still runs one frame,
// because Run's count defaults to one.
while ((line = Console.ReadLine()) != null)
{
    Scenes.Run(line);
    Console.WriteLine(Scenes.State());
}

// Does the engine's part: builds the scenes as their scene files would, and runs frames from typed input.
public static class Scenes
{
    /// <summary>
    /// The builders fill these fields and State and the tests read them. After a scene change they
    /// still point at the old objects, and State reads only the set that matches Engine.scene.
    /// </summary>
    public static Image menuImage, doorImage;
    public static Player player;
    public static GameObject bone, ball, darkness;
    public static DropZone[] zones;
    public static HomeSong song;
    public static Camera mainCamera, homeCamera;
    public static Dog dog;

    public static void Register()
    {
        // Layer 8 is named Collectables, which is the layer Item puts on each item, so a lookup of
        // that name gives 8.
        LayerMask.names[8] = "Collectables";
        Engine.scenes["MainMenu"] = BuildMainMenu;
        Engine.scenes["MainScene"] = BuildMainScene;
    }

    public static void BuildMainMenu()
    {
        menuImage = ClearImage("Image");
        new GameObject("Main Menu").AddComponent<MainMenu>().image = menuImage;
    }

    public static void BuildMainScene()
    {
        GameObject playerObject = Place("Player", 0, 0);
        playerObject.AddComponent<Rigidbody2D>();
        playerObject.AddComponent<Collider2D>().radius = 0.5f;
        var controller = playerObject.AddComponent<PlayerController>();
        controller.horizontalInputAxis = "Horizontal";
        controller.verticalInputAxis = "Vertical";
        // At the fixed 0.02 s frame, 0.5 s is 25 frames and 0.25 s is 12.5.
        controller.horizontalVelocityMax = controller.verticalVelocityMax = 4;
        controller.horizontalAccelerationTime = controller.verticalAccelerationTime = 0.5f;
        controller.horizontalDecelerationTime = controller.verticalDecelerationTime = 0.25f;
        player = playerObject.AddComponent<Player>();
        player.pickupRange = 1;
        // The slot is placed at world (0, 0.5) before it is parented; SetParent keeps the world
        // position, so the slot stays 0.5 above the player and moves with it.
        player.collectableSlot = Place("Slot", 0, 0.5f).transform;
        player.collectableSlot.parent = playerObject.transform;

        bone = Item("Bone", 1.5f, 1);
        ball = Item("Ball", -1.5f, 2);
        // Zone copies player, so this line has to follow the one that sets player. State and the
        // tests take zones[0] as the bone zone.
        zones = new[] { Zone("BoneZone", 0, "Bone"), Zone("BallZone", -4, "Ball") };

        song = new GameObject("Home song").AddComponent<HomeSong>();
        song.player = player;
        // The five child sources are Track1 to Track5 in that order, which is the order
        // GetComponentsInChildren returns them to State and the tests.
        for (int i = 1; i <= 5; i++)
            new GameObject("Track" + i).AddComponent<AudioSource>().transform.parent = song.transform;

        GameObject mainCameraObject = Place("Main Camera", 0, 0, -10);
        mainCamera = mainCameraObject.AddComponent<Camera>();
        mainCamera.backgroundColor = new Color(0.2f, 0.4f, 0.8f, 1);
        mainCameraObject.AddComponent<CameraController>().player = playerObject;
        // The material is grey at 0.5; the tests expect the main camera's background to reach the
        // screen at half its colour, (0.1, 0.2, 0.4, 1).
        mainCameraObject.AddComponent<SimpleBlit>().TransitionMaterial = new Material { color = new Color(0.5f, 0.5f, 0.5f, 1) };
        homeCamera = Place("Home Camera", 20, 0, -10).AddComponent<Camera>();
        // Frame draws every enabled camera in turn, so if both cameras were on, the home camera,
        // drawn last, would set the screen.
        homeCamera.enabled = false;
        homeCamera.backgroundColor = new Color(0.9f, 0.8f, 0.6f, 1);

        GameObject door = Place("Door", 6, 0);
        // The door has a collider but no Rigidbody2D. Physics reports a pair only if one side has
        // a body, so the door can meet the player or the items but never the zones.
        door.AddComponent<Collider2D>().radius = 0.5f;
        var teleporter = door.AddComponent<Teleporter>();
        teleporter.destintation = Place("Home", 20, 0).transform;
        teleporter.image = doorImage = ClearImage("Door Image");
        var cameraSwitch = door.AddComponent<CameraSwitchScript>();
        cameraSwitch.camera1 = mainCamera;
        cameraSwitch.camera2 = homeCamera;

        GameObject dogObject = Place("Dog", 30, -1);
        dogObject.AddComponent<SpriteRenderer>();
        dog = dogObject.AddComponent<Dog>();
        dog.speed = 2;
        dog.player = playerObject;
        dog.dogBack = Sprite("Dog Back", 1);
        dog.heart = Sprite("Heart", 0);
        dog.black = Sprite("Black", 0);
        dog.dogWalk = Sprite("Dog Walk", 1);

        darkness = Sprite("Darkness", 1);
        darkness.AddComponent<Fade>().numberOfItems = 3;
    }

    static GameObject Place(string name, float x, float y, float z = 0)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.position = new Vector3(x, y, z);
        return gameObject;
    }

    static GameObject Sprite(string name, float alpha)
    {
        var gameObject = new GameObject(name);
        gameObject.AddComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);
        return gameObject;
    }

    static Image ClearImage(string name)
    {
        var image = new GameObject(name).AddComponent<Image>();
        image.color = new Color(0, 0, 0, 0);
        return image;
    }

    static GameObject Item(string name, float x, int id)
    {
        GameObject item = Place(name, x, 0);
        item.layer = 8;
        item.AddComponent<Rigidbody2D>();
        // Against the player's 0.5, a touch starts once the two centres are less than 0.75 apart.
        item.AddComponent<Collider2D>().radius = 0.25f;
        var collectable = item.AddComponent<Collectable>();
        collectable.itemName = name;
        collectable.id = id;
        return item;
    }

    static DropZone Zone(string name, float x, string targetName)
    {
        var collider = Place(name, x, -5).AddComponent<Collider2D>();
        collider.radius = 1;
        // Because the zone is a trigger, physics sends OnTriggerEnter2D once a player comes within
        // 1.5 of its centre, or an item within 1.25.
        collider.isTrigger = true;
        var zone = collider.gameObject.AddComponent<DropZone>();
        zone.targetName = targetName;
        zone.player = player;
        // The sprite is a separate object, not a child of the zone; State lists a zone as shown
        // while this sprite is active.
        zone.targetSprite = Sprite(name + " Sprite", 1);
        return zone;
    }

    // A line is "[N] token...": N frames; Name=value holds that axis for them, any other token is pressed on the first.
    public static void Run(string line)
    {
        // For example, "15 Horizontal=1" runs 15 frames with Horizontal at 1 and nothing pressed,
        // "PickUp" runs one frame with PickUp pressed, and a count of 0 or less runs no frames.
        var tokens = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
        int frames = 1;
        if (tokens.Count > 0 && int.TryParse(tokens[0], out int count))
        {
            frames = count;
            tokens.RemoveAt(0);
        }
        // The axes are replaced on every line, so an axis the next line leaves out reads as 0. A
        // repeated name throws from ToDictionary, and an unreadable value throws FormatException.
        Input.axes = tokens.Where(t => t.Contains('=')).ToDictionary(t => t.Split('=')[0], t => float.Parse(t.Split('=')[1], CultureInfo.InvariantCulture));
        for (int i = 0; i < frames; i++)
        {
            Input.pressed = i == 0 ? tokens.Where(t => !t.Contains('=')).ToHashSet() : new();
            Engine.Frame();
        }
    }

    public static string State()
    {
        // Load does not reset Time.time, so t keeps rising across scene loads.
        string state = $"t={Number(Time.time)} scene={Engine.scene}";
        if (Engine.scene == "MainMenu")
            return state + $" image={Number(menuImage.color.a)}";
        Color screen = Engine.screen.color;
        return state + $" player={Position(player.gameObject)} holding={player.HasCollectable} items={player.numItemsCollected}"
            + $" Bone={Position(bone)} Ball={Position(ball)}"
            + $" zones={string.Join(",", zones.Where(z => z.targetSprite.activeSelf).Select(z => z.name))}"
            + $" view={string.Join(",", new[] { mainCamera, homeCamera }.Where(c => c.enabled).Select(c => c.name))} camera={Position(mainCamera.gameObject)}"
            + $" playing={string.Join(",", song.GetComponentsInChildren<AudioSource>().Where(a => !a.mute).Select(a => a.name))}"
            + $" dog={Position(dog.gameObject)} sprite={Alpha(dog.gameObject)} walk={Alpha(dog.dogWalk)} heart={Alpha(dog.heart)} black={Alpha(dog.black)} fade={Alpha(darkness)}"
            + $" door={Number(doorImage.color.a)} screen={Number(screen.r)},{Number(screen.g)},{Number(screen.b)},{Number(screen.a)}";
    }

    /// <summary>
    /// The invariant culture keeps the decimal point the same whatever the machine's locale.
    /// </summary>
    static string Number(float value) => value.ToString("0.00", CultureInfo.InvariantCulture);

    /// <summary>
    /// An inactive object prints as hidden, not at its last position.
    /// </summary>
    static string Position(GameObject gameObject) =>
        gameObject.activeSelf ? Number(gameObject.transform.position.x) + "," + Number(gameObject.transform.position.y) : "hidden";

    static string Alpha(GameObject gameObject) => Number(gameObject.GetComponent<SpriteRenderer>().color.a);
}
