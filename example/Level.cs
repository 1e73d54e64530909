/*
 * Builds a complete level in code and then drives it with key presses. Build destroys whatever is
 * live, creates every object and fills each component's fields, and keeps the main components on
 * Global. Several arrays are kept in step by index: 0 is the old period and 1 the current one, and
 * for rooms 0 is the west room and 1 the east. Click only works after Build, because it looks up
 * the menu toggle that Build creates.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Tilemaps;

/// <summary>
/// Does the engine's part: builds the level that a scene would hold, and types keys into it.
/// </summary>
public static class Level
{
    /// <summary>
    /// Unloads the scene, then builds two rooms side by side, x 0-4 and 5-9 by y 0-3, joined by a
    /// doorway from (4,1) to (5,1).
    /// </summary>
    public static void Build()
    {
        // Unloading first removes the objects of any earlier Build, so a second call does not
        // leave two players or two Globals live.
        Engine.Unload();
        Global global = Make("Global").AddComponent<Global>();

        TileBase floor = new TileBase { name = "Village_Tileset_32" };
        TileBase wall = new TileBase { name = "Village_Tileset_7" };
        Tilemap oldMap = Make("OldWalkable").AddComponent<Tilemap>();
        Tilemap currentMap = Make("CurrentWalkable").AddComponent<Tilemap>();
        for (int x = 0; x < 10; x++)
        {
            for (int y = 0; y < 4; y++)
            {
                // A wall at (0,2), the house's walls at x 6 and 8, and a bridge at (4,3) that only
                // the current period has.
                bool isWall = (x == 0 && y == 2) || ((x == 6 || x == 8) && y >= 2);
                // The maps differ only at (4,3), where isWall is false, so the old map gets a wall
                // and the current map gets floor. At (6,3) isWall is true and both get a wall; at
                // (6,1) y is below 2, so both get floor.
                oldMap.SetTile(new Vector3Int(x, y, 0), isWall || (x == 4 && y == 3) ? wall : floor);
                currentMap.SetTile(new Vector3Int(x, y, 0), isWall ? wall : floor);
            }
        }

        // The current world and character start active and the old ones inactive; playerAnimator,
        // walkable, times and character all use the same old-then-current order.
        GameObject oldWorld = Sprite("OldWorld", 0f, 0f, false);
        GameObject currentWorld = Sprite("CurrentWorld", 0f, 0f);
        // The player, its move target, WorldX and WorldY and the position text all start at cell
        // (1,1), so they agree before the first key.
        GameObject player = Make("Player", 1f, 1f);
        Animator oldCharacter = Make("OldCharacter", 0f, 0f, player.transform, false).AddComponent<Animator>();
        Animator currentCharacter = Make("CurrentCharacter", 0f, 0f, player.transform).AddComponent<Animator>();

        WindowSign window = Make("Window").AddComponent<WindowSign>();
        window.signText = Text("SignWindow", 2f, 3f, "", false);
        window.signObject = window.signText.gameObject;
        window.dialogueText = Text("DialogueWindow", 2f, 0f, "", false);
        window.dialogueObject = window.dialogueText.gameObject;

        PlayerMovement movement = global.playerMovement = player.AddComponent<PlayerMovement>();
        movement.moveAmount = 1f;
        movement.speed = 5f;
        movement.moveToTarget = Make("Target", 1f, 1f).transform;
        movement.player = player.transform;
        movement.playerAnimator = new[] { oldCharacter, currentCharacter };
        movement.WorldX = 1;
        movement.WorldY = 1;
        movement.interactKeyTextMesh = Text("Prompt", 1f, 2f, "", false);
        movement.interactKey = movement.interactKeyTextMesh.gameObject;
        movement.posTextMesh = Text("Position", 0f, 4f, "(1,1)");
        movement.walkable = new[] { oldMap, currentMap };
        movement.dialogueWindow = window.dialogueObject;

        AudioSource signSound = Sound("Page");
        InteractSign welcome = Sign("Welcome", 2, 1, window, signSound);
        welcome.signText = "Welcome to the village.\\nRead every sign.";
        Sign("Blank", 3, 2, window, signSound);
        InteractSign oldSign = Sign("OldSign", 3, 3, window, signSound);
        oldSign.signText = "The well was dug in the old days.";
        oldSign.limitTime = true;
        oldSign.timeShift = TimeShift.old;
        InteractSign elder = Sign("Elder", 4, 2, window, signSound);
        elder.isDialogue = true;
        elder.dialogues = new[] { "Elder: Welcome, traveller.", "Elder: The house to the east is empty.", "Elder: Press Q once a room is done." };
        Sign("Diary", 7, 3, window, signSound).signText = "Diary: the last owner left in a hurry.";

        // The crate's one blocking cell, (3,1), lies on row 1 between the welcome sign at (2,1)
        // and the west doorway at (4,1). The same Obstacle is both the welcome sign's obstacle and
        // the only entry in Global's list.
        Obstacle crate = Sprite("Crate", 3f, 1f).AddComponent<Obstacle>();
        crate.obstacle = crate.gameObject;
        crate.blocking = new[] { new Vector2(3f, 1f) };
        welcome.obstacle = crate;
        global.obstacles = Make("Obstacles").AddComponent<Obstacles>();
        global.obstacles.obstacles = new[] { crate };

        global.helperPopup = Make("HelperPopup").AddComponent<HelperPopup>();
        global.helperPopup.showQ = Text("QHint", 2f, 4f, "Press Q to travel in time", false).gameObject;
        global.helperPopup.gameObject.AddComponent<KeyToClose>().hider = global.helperPopup.showQ;

        global.rooms = Make("Rooms").AddComponent<Rooms>();
        // Room0 spans (0,0) to (4,3) with 4 clues and its exit at (4,1); Room1 spans (5,0) to
        // (9,3) with 1 clue and its exit at (5,1). The doorways' roomIndex and the camera's mins
        // and maxs refer to this array order.
        global.rooms.rooms = new[]
        {
            Room("Room0", 4, MusicFeeling.Happy, new Vector2(0f, 0f), new Vector2(4f, 3f), new Vector2(4f, 1f)),
            Room("Room1", 1, MusicFeeling.Creepy, new Vector2(5f, 0f), new Vector2(9f, 3f), new Vector2(5f, 1f)),
        };
        AudioSource door = Sound("Door");
        // Both doorways are on row 1, facing each other across the gap: DoorWest at x 4 names room
        // 0 with zoom 3, and DoorEast at x 5 names room 1 with zoom 4.
        Doorway("DoorWest", 4, 0, 3, door);
        Doorway("DoorEast", 5, 1, 4, door);

        GameObject rig = Make("CameraRig");
        // The rig starts at x 2, inside room 0's camera limits of 1.5 to 2.5 set below, with y at
        // the 1.5 that both limits share. SetBounds gets 0, the room where the player starts.
        rig.transform.position = new Vector3(2f, 1.5f, -10f);
        CameraFollow follow = global.cameraFollow = rig.AddComponent<CameraFollow>();
        follow.cam = Make("Camera", 0f, 0f, rig.transform).AddComponent<Camera>();
        follow.cam.orthographicSize = 3f;
        // Each frame the engine calls OnRenderImage on the camera's behaviours, and Print reports
        // the material that ends up on the camera's target texture.
        follow.cam.gameObject.AddComponent<SimpleBlit>().TransitionMaterial = new Material { name = "Transition" };
        follow.following = player.transform;
        follow.speed = 4f;
        follow.furthest = 10.5f;
        follow.mins = new[] { new Vector3(1.5f, 1.5f, 0f), new Vector3(6.5f, 1.5f, 0f) };
        follow.maxs = new[] { new Vector3(2.5f, 1.5f, 0f), new Vector3(7.5f, 1.5f, 0f) };
        follow.SetBounds(0);

        // The prefab sits under an inactive holder, as an asset that is not in the scene.
        Clues clues = global.clues = Make("Clues", 9f, 4f).AddComponent<Clues>();
        clues.spacing = 1f;
        // The inactive holder keeps the Clue out of every frame. The Clue's own flag is still
        // active, though, and an Instantiate copy keeps that flag and has no parent, so the copy
        // is active.
        Clue clue = Make("Clue", 0f, 0f, Make("Prefabs", 0f, 0f, null, false).transform).AddComponent<Clue>();
        clue.animator = clue.gameObject.AddComponent<Animator>();
        // Lit is a child of the clue and animator sits on it, so Instantiate points a copy's
        // animator and lit at the copy's own parts, not at the prefab's.
        clue.lit = Sprite("Lit", 0f, 0f, true, clue.transform);
        clues.clueObject = clue.gameObject;
        clues.pressQ = Text("PressQ", 9f, 5f, "Q", false).gameObject;
        clues.soundEffect = Sound("Chime");

        TimeSwitch timeSwitch = global.timeSwitch = Make("TimeSwitch").AddComponent<TimeSwitch>();
        timeSwitch.times = new[] { oldWorld, currentWorld };
        timeSwitch.character = new[] { oldCharacter.gameObject, currentCharacter.gameObject };
        timeSwitch.switchAnim = Make("SwitchEffect").AddComponent<Animator>();
        timeSwitch.keyAnim = Make("QKey", 8f, 5f).AddComponent<Animator>();
        timeSwitch.soundEffect = Sound("Whoosh");
        GameObject lamp = Sprite("Lamp", 1f, 3f);
        lamp.AddComponent<LayerOrder>().layerOrder = 2;
        timeSwitch.oldDaysOnly = new[] { lamp };

        GameObject music = Make("Music");
        AudioSource musicSource = music.AddComponent<AudioSource>();
        global.music = music.AddComponent<Music>();
        // Music's audio source and tracks are private fields, so they are filled by reflection.
        // Two happy tracks and one creepy one give each room's feeling at least one track.
        SetField(global.music, "_audioSource", musicSource);
        SetField(global.music, "_tracks", new List<MusicTrack> { Track("Meadow", MusicFeeling.Happy), Track("Sunny", MusicFeeling.Happy), Track("Fog", MusicFeeling.Creepy) });
        ToggleSound mute = music.AddComponent<ToggleSound>();
        mute.souurce = musicSource;
        mute.keyToPress = KeyCode.M;
        global.feeling = Make("Feeling").AddComponent<Feeling>();
        global.feeling.creepyObjects = new[] { Sprite("Crow", 9f, 3f, false) };
        Make("GameManager").AddComponent<GameManager>();

        GameObject roof = Sprite("Roof", 7f, 2.5f);
        // Two roof changers share one roof. The inside one is on (7,2), between the house walls at
        // x 6 and 8, and the outside one is on (7,1) just below it; only the outside one has
        // ShouldShow set.
        RoofChanger inside = Make("RoofInside", 7f, 2f).AddComponent<RoofChanger>();
        inside.worldX = 7;
        inside.worldY = 2;
        inside.roof = new[] { roof };
        RoofChanger outside = Make("RoofOutside", 7f, 1f).AddComponent<RoofChanger>();
        outside.worldX = 7;
        outside.worldY = 1;
        outside.roof = new[] { roof };
        outside.ShouldShow = true;

        Make("MenuButton").AddComponent<ToggleMenu>().menu = Text("Menu", 2f, 2f, "Menu", false).gameObject;
    }

    /// <summary>
    /// Each word is a key pressed for one frame and released on the next, after which frames run
    /// for half a second; Click clicks the menu button.
    /// </summary>
    public static void Type(string line)
    {
        foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            if (word == "Click")
            {
                UnityEngine.Object.FindObjectOfType<ToggleMenu>().Toggle();
            }
            else if (Enum.IsDefined(typeof(KeyCode), word))
            {
                // Enum.IsDefined matches names exactly, so a lower-case q is reported as not a
                // key. The defined codes are A, D, E, H, M, Q, S and W.
                KeyCode key = Enum.Parse<KeyCode>(word);
                // A press before a frame makes GetKeyDown and GetKey true for that frame only,
                // because the frame's end clears the down set; the release frame then sees
                // GetKeyUp. Each key takes 32 frames, and at 1/60 s per frame the last 30 make
                // half a second.
                Input.Press(key);
                Engine.Frame();
                Input.Release(key);
                Engine.Frame();
                for (int i = 0; i < 30; i++)
                {
                    Engine.Frame();
                }
            }
            else
            {
                Console.WriteLine("not a key: " + word);
            }
        }
    }

    /// <summary>
    /// The parent is set before localPosition, so x and y are taken relative to the parent; the
    /// active flag is set last.
    /// </summary>
    private static GameObject Make(string name, float x = 0f, float y = 0f, Transform parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, 0f);
        go.SetActive(active);
        return go;
    }

    private static GameObject Sprite(string name, float x, float y, bool active = true, Transform parent = null)
    {
        GameObject go = Make(name, x, y, parent, active);
        go.AddComponent<Renderer>();
        return go;
    }

    private static TextMesh Text(string name, float x, float y, string text, bool active = true)
    {
        TextMesh mesh = Make(name, x, y, null, active).AddComponent<TextMesh>();
        mesh.text = text;
        return mesh;
    }

    private static AudioSource Sound(string clip)
    {
        AudioSource source = Make(clip + "Sound").AddComponent<AudioSource>();
        source.clip = new AudioClip { name = clip };
        return source;
    }

    /// <summary>
    /// A sign tagged Sign, whose first child is the label that H shows and hides.
    /// </summary>
    private static InteractSign Sign(string name, int x, int y, WindowSign window, AudioSource sound)
    {
        GameObject go = Make(name, x, y);
        go.tag = "Sign";
        Sprite(name + "Label", 0f, 0.5f, true, go.transform);
        InteractSign sign = go.AddComponent<InteractSign>();
        sign.worldX = x;
        sign.worldY = y;
        sign.windowSign = window;
        sign.signSound = sound;
        return sign;
    }

    private static Room Room(string name, int clueCount, MusicFeeling feeling, Vector2 minPos, Vector2 maxPos, Vector2 exit)
    {
        Room room = Make(name, minPos.x, minPos.y).AddComponent<Room>();
        room.clueCount = clueCount;
        room.feeling = feeling;
        room.minPos = minPos;
        room.maxPos = maxPos;
        room.exits = new[] { exit };
        room.outOfText = Text(name + "Label", minPos.x, 4f, "");
        room.completedObject = Sprite(name + "Done", minPos.x + 2f, 4f, false);
        return room;
    }

    private static void Doorway(string name, int x, int roomIndex, int zoom, AudioSource sound)
    {
        RoomChange door = Make(name, x, 1f).AddComponent<RoomChange>();
        door.worldX = x;
        door.worldY = 1;
        door.roomIndex = roomIndex;
        door.zoom = zoom;
        door.changeSound = sound;
    }

    private static MusicTrack Track(string clip, MusicFeeling feeling)
    {
        MusicTrack track = new MusicTrack();
        SetField(track, "audioClip", new AudioClip { name = clip });
        SetField(track, "feeling", feeling);
        return track;
    }

    /// <summary>
    /// Fills a private serialized field by its name, as the engine's scene loader does.
    /// </summary>
    private static void SetField(object target, string field, object value)
    {
        // A name that is misspelled, or that belongs to a field private to a base class, is not
        // found. GetField then returns null, and the SetValue call throws a
        // NullReferenceException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
