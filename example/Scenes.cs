// Builds the "menu" and "game" scenes in code, as the Unity scenes would hold them. The objects of
// a scene wake together once all of them are wired, as when Unity loads a scene.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Maps each name to the last object made with it. It is never cleared, so a reload overwrites
    /// entries with the new objects. Get uses an entry only while its object is not destroyed, and
    /// otherwise falls back to GameObject.Find, which sees active objects only.
    /// </summary>
    static readonly Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();
    /// <summary>
    /// Top-level objects of the scene being built that Load switches on once every object is wired.
    /// </summary>
    static readonly List<GameObject> roots = new List<GameObject>();

    // Finds inactive objects of the scene too.
    public static GameObject Get(string name) => objects.TryGetValue(name, out GameObject go) && go ? go : GameObject.Find(name);

    public static void Load(string scene)
    {
        // Clearing first keeps roots of an earlier load from being activated again.
        roots.Clear();
        if (scene == "menu") Menu(); else Game();
        // Components are woken only here, when the whole tree turns active. So every Awake and
        // OnEnable sees fully wired fields and the other objects of the scene. Roots wake in the
        // order they were made.
        roots.ForEach(root => root.SetActive(true));
    }

    /// <summary>
    /// Roots start inactive so that AddComponent does not wake components before their fields are
    /// set. Children stay active themselves and go live with their root. With active: false a root
    /// is left out of roots and stays off until a script activates it. The active argument does
    /// nothing for an object with a parent.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        objects[name] = go;
        if (parent) go.transform.SetParent(parent.transform);
        else
        {
            go.SetActive(false);
            if (active) roots.Add(go);
        }
        return go;
    }

    static T Add<T>(string name, GameObject parent = null) where T : Component, new() => Make(name, parent).AddComponent<T>();
    /// <summary>
    /// An asset here is only a named object; no file is read.
    /// </summary>
    static T Asset<T>(string name) where T : Object, new() => new T { name = name };

    static void Menu()
    {
        Make("KeyboardController").AddComponent<AudioSource>().gameObject.AddComponent<KeyboardController>();
        GameObject settings = Make("Settings");
        // Hidden by zero scale rather than deactivated, so the panel and its slider stay active
        // and GameObject.Find still reaches them.
        settings.transform.localScale = Vector3.zero;
        var settingsController = settings.AddComponent<SettingsController>();
        Add<Button>("SettingsButton").onClick.AddListener(settingsController.OpenSettings);
        Add<Slider>("SoundSlider", settings).onValueChanged.AddListener(settingsController.SaveSound);
        GameObject ambience = Make("Ambience");
        ambience.AddComponent<AudioSource>().clip = Asset<AudioClip>("Ambience");
        ambience.AddComponent<AmbienceSound>();
        ambience.AddComponent<DontDestroyObject>();
        Make("Screens").AddComponent<ScreensScript>();
    }

    static void Game()
    {
        GameObject keyboard = Make("KeyboardController");
        keyboard.AddComponent<AudioSource>().clip = Asset<AudioClip>("MapSound");
        var keys = keyboard.AddComponent<KeyboardController>();
        keys.Menu = false;
        keys.Game = true;
        // CameraMap and Book are inactive roots outside roots, so they stay off after loading. The
        // Marker under Book stays off with it.
        keys.CameraMap = Make("CameraMap", active: false);
        keys.Book = Make("Book", active: false);
        GameObject marker = Make("Marker", keys.Book);
        // Marker and its text start fully transparent (alpha 0).
        marker.AddComponent<Image>().color = new Color(1, 1, 1, 0);
        marker.AddComponent<MarkerController>().childText = Make("MarkerText", marker);
        Text markerText = marker.GetComponent<MarkerController>().childText.AddComponent<Text>();
        markerText.text = "Cathedral";
        markerText.color = new Color(1, 1, 1, 0);
        Make("PauseScreen").transform.localScale = Vector3.zero;

        GameObject dialogue = Make("Dialogue");
        dialogue.transform.localScale = Vector3.zero;
        var window = dialogue.AddComponent<DialogueWindowController>();
        window.PersonImage = Add<Image>("PersonImage", dialogue);
        window.PersonName = Add<Text>("PersonName", dialogue);
        window.PersonReaction = Add<Text>("PersonReaction", dialogue);
        window.FaithLevel = Add<Text>("FaithLevel", dialogue);
        window.Alpha = Asset<Sprite>("Alpha");
        window.NotSelected = Asset<Sprite>("NotSelected");
        // The loop index becomes QuestionNumber, so 1 is the top line and 6 the bottom, as
        // QuestionButton expects.
        for (int i = 1; i <= 6; i++)
        {
            GameObject question = Make("Question" + i, dialogue);
            var line = question.AddComponent<QuestionButton>();
            line.QuestionNumber = i;
            line.Dialogue = dialogue;
            question.AddComponent<Button>().onClick.AddListener(line.OnClick);
            // The window must have a public field named Question1 to Question6. Parts use ?.
            // below, so a part without a matching field is simply left unset.
            typeof(DialogueWindowController).GetField(question.name).SetValue(window, question);
            // The fields of the window that name a part of this question get it, as in the inspector.
            foreach (string part in new[] { "_image", "_numberImage", "_numberText", "_text" })
            {
                GameObject child = Make(question.name + part, question);
                // Names ending in "ext" (_numberText and _text) get a Text; _image and
                // _numberImage get an Image.
                if (part.EndsWith("ext")) child.AddComponent<Text>(); else child.AddComponent<Image>();
                typeof(DialogueWindowController).GetField(child.name)?.SetValue(window, child);
            }
            // The dialogue is still inactive here, so the name is resolved through the dictionary
            // in Get; GameObject.Find alone would miss it.
            line.QuestionText = Get(question.name + "_text").GetComponent<Text>();
        }

        GameObject player = Make("Player");
        player.AddComponent<Image>();
        player.AddComponent<PlayerMovement>().WinScreen = Make("WinScreen", active: false);
        GameObject faithText = Make("FaithText");
        faithText.AddComponent<Text>();
        faithText.transform.localScale = Vector3.zero;
        // SteamManager counts as initialised only once this root is woken at the end of Load.
        Make("SteamManager").AddComponent<SteamManager>().gameObject.AddComponent<SteamAchievement>();

        GameObject waypoints = Make("Waypoints");
        waypoints.tag = "Waypoint";
        var manager = waypoints.AddComponent<WaypointsManager>();
        // Three waypoints form a right angle: (0,0), then 300 along x, then 300 up.
        foreach (Vector3 position in new[] { new Vector3(0, 0, 0), new Vector3(300, 0, 0), new Vector3(300, 300, 0) })
        {
            // Count is read before the Add, so the names run Waypoint0, Waypoint1, Waypoint2.
            Transform waypoint = Make("Waypoint" + manager.waypoints.Count, waypoints).transform;
            waypoint.position = position;
            manager.waypoints.Add(waypoint);
        }

        // Each tuple gives the object name, the CharacterID and the starting Faith, for example
        // the Citizen with id 23 and faith 20.
        foreach ((string name, int id, int faith) in new[] { ("Archbishop", 1, 60), ("Citizen", 23, 20), ("Merchant", 47, 20) })
        {
            // Hidden on waypoint 0 until NpcMovement shows it.
            GameObject character = Make(name);
            character.transform.localScale = Vector3.zero;
            character.AddComponent<AudioSource>();
            // With the collider off, the enter and exit commands answer "nothing to point at"
            // until a script turns it on.
            character.AddComponent<CircleCollider2D>().enabled = false;
            var npc = character.AddComponent<NpcMovement>();
            npc.waypointsManager = manager;
            npc.CharacterID = id;
            npc.Faith = faith;
            npc.Player = player;
            npc.Dialogue = dialogue;
            npc.FaithText = faithText;
            npc.ChildImage = Make(name + "Image", character);
            npc.ChildImage.AddComponent<Image>();
            // Each character gets three walk frames named after it, such as Merchant_walk1 to
            // Merchant_walk3.
            npc.AnimationImages = new[] { Asset<Sprite>(name + "_walk1"), Asset<Sprite>(name + "_walk2"), Asset<Sprite>(name + "_walk3") };
            npc.cursorTextureStandart = Asset<Texture2D>("standard cursor");
            npc.cursorTextureDialogue = Asset<Texture2D>("talk cursor");
            npc.cursorTextureInvade = Asset<Texture2D>("take-over cursor");
            npc.Talk = Asset<AudioClip>("Talk");
            npc.Invade = Asset<AudioClip>("Invade");
            // The click command also checks Visible, so a character still at zero scale cannot be
            // clicked.
            character.AddComponent<Button>().onClick.AddListener(npc.OnClick);
        }
    }
}
