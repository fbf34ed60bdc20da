/*
 * Tests the game's behaviour by loading the "menu" or "game" scene and then driving it the way a
 * player would: hovering over objects, clicking buttons, pressing keys and letting frames play in
 * 0.02 s steps. The checks cover characters, dialogue, faith, take-overs, achievements, the map
 * and pause screens, sound and waypoints. The helpers at the top wrap object lookup, frame
 * stepping, input and console capture. Each test starts from a reset engine and empty PlayerPrefs.
 * The tests share static state (Engine, PlayerPrefs, the cursor and SteamUserStats.Stored), so
 * test parallelization is turned off and they run one at a time.
 */
using System;
using System.IO;
using System.Linq;
using Steamworks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds a scene with example/Scenes.cs and plays it through the stand-in engine's frames.
public class GameTests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so this reset runs before every test. Without
    /// it, saved faith, answered topics and the possessed count would leak from one test into the
    /// next.
    /// </summary>
    public GameTests()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
    }

    static GameObject Get(string name) => Scenes.Get(name);
    static NpcMovement Npc(string name) => Get(name).GetComponent<NpcMovement>();
    static DialogueWindowController Window => Get("Dialogue").GetComponent<DialogueWindowController>();
    static KeyboardController Keys => Get("KeyboardController").GetComponent<KeyboardController>();
    static PlayerMovement Player => Get("Player").GetComponent<PlayerMovement>();
    static string CursorName => Cursor.current?.name;
    /// <summary>
    /// For example, Stored("1_9") looks for "NEW_ACHIEVEMENT_1_9" among the ids stored with Steam.
    /// </summary>
    static bool Stored(string id) => SteamUserStats.Stored.Contains("NEW_ACHIEVEMENT_" + id);
    /// <summary>
    /// The hover handler is called directly through SendMessage; no pointer position is involved.
    /// </summary>
    static void Enter(string name) => Get(name).SendMessage("OnMouseEnter");
    /// <summary>
    /// Plays one 0.02 s frame after the key, so the assertions that follow see the state after an
    /// update has run.
    /// </summary>
    static void Key(KeyCode key) { Engine.ReleaseKey(key); Engine.Run(0.02f); }

    // Presses a button as the example's click does: only when interactable.
    static void Click(string name)
    {
        // A disabled button fails the test with its name, so the click is not silently ignored.
        Assert.True(Get(name).GetComponent<Button>().interactable, name + " can't be pressed");
        Get(name).GetComponent<Button>().onClick.Invoke();
    }

    // Plays frames until done holds, and gives the seconds that took.
    static float RunUntil(Func<bool> done, float limit)
    {
        // done is checked before each frame, so the result is 0 when it already holds. Otherwise
        // it is the number of frames times 0.02; for example, three frames give about 0.06. Float
        // rounding in this sum is why later ranges allow a few hundredths of slack.
        float elapsed = 0;
        for (; !done(); elapsed += 0.02f)
        {
            Assert.True(elapsed < limit, "still waiting after " + limit + " s");
            Engine.Run(0.02f);
        }
        return elapsed;
    }

    /// <summary>
    /// Horizontal scale 1 is what the tests treat as "shown"; the result is the time the object
    /// took to appear, waited for up to 150 s.
    /// </summary>
    static float Appear(string name) => RunUntil(() => Get(name).transform.localScale.x == 1, 150);

    /// <summary>
    /// Waits for the character to appear, hovers and then clicks, the same order a pointer would
    /// take.
    /// </summary>
    static void OpenDialogue(string name)
    {
        Appear(name);
        Enter(name);
        Click(name);
    }

    /// <summary>
    /// Expects the dialogue to be at stage 2 already.
    /// </summary>
    static void AnswerTopic(int topic)
    {
        Click("Question" + topic); // stage 2 to 2.topic
        Click("Question3");         // an answer
    }

    /// <summary>
    /// The finally block puts the console back even if the action throws, so later output is not
    /// swallowed.
    /// </summary>
    static string Printed(Action action)
    {
        var output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try { action(); } finally { Console.SetOut(console); }
        return output.ToString();
    }

    [Fact]
    public void Job1_CharacterAppearsWalksTheWaypointsHidesAndComesBack()
    {
        Scenes.Load("game");
        GameObject citizen = Get("Citizen");
        // The first appearance comes between about 1 and 29 seconds; the upper bound has slack for
        // the summed frame times.
        Assert.InRange(Appear("Citizen"), 0.99f, 29.05f);
        Assert.True(citizen.GetComponent<CircleCollider2D>().enabled);
        Image frame = Get("CitizenImage").GetComponent<Image>();
        Sprite first = frame.sprite;
        // A sprite change after 0.1 s shows that the character's image is animating.
        Engine.Run(0.1f);
        Assert.NotSame(first, frame.sprite);

        // The nearest approach to (300, 0, 0) is tracked each frame, because the character may
        // pass that waypoint without stopping on it.
        float nearestToWaypoint1 = float.MaxValue;
        RunUntil(() =>
        {
            nearestToWaypoint1 = Math.Min(nearestToWaypoint1, Vector3.Distance(citizen.transform.position, new Vector3(300, 0, 0)));
            return citizen.transform.localScale.x == 0;
        }, 30);
        Assert.True(nearestToWaypoint1 < 50);
        Assert.True(Vector3.Distance(citizen.transform.position, new Vector3(300, 300, 0)) < 50);
        Assert.False(citizen.GetComponent<CircleCollider2D>().enabled);

        // Coming back takes 30 to 119 seconds; the character then reappears at the origin and
        // moves again.
        Assert.InRange(RunUntil(() => citizen.transform.localScale.x == 1, 120), 29.99f, 119.05f);
        Assert.True(Vector3.Distance(citizen.transform.position, Vector3.zero) < 2);
        Assert.True(Npc("Citizen").isMoving);
    }

    [Fact]
    public void Job2_FaithIsSavedUnderTheObjectNameAndReadBackAtTheNextStart()
    {
        Scenes.Load("game");
        Engine.Run(0.02f);
        // After the first frame, the default faith of 60 is saved under the object's name followed
        // by "_faith".
        Assert.Equal(60, PlayerPrefs.GetInt("Archbishop_faith"));
        Npc("Archbishop").RandomFaith();
        int faith = Npc("Archbishop").Faith;
        Assert.InRange(faith, 11, 55);

        // Reloading the scene must read the saved value back instead of the default.
        Engine.UnloadScene();
        Scenes.Load("game");
        Engine.Run(0.02f);
        Assert.Equal(faith, Npc("Archbishop").Faith);
    }

    [Fact]
    public void Job3_HoverSetsTheTalkCursorButNotDuringADialogue()
    {
        Scenes.Load("game");
        Appear("Citizen");
        Enter("Citizen");
        Assert.Equal("talk cursor", CursorName);
        Get("Citizen").SendMessage("OnMouseExit");
        Assert.Equal("standard cursor", CursorName);
        // With a dialogue open, hovering keeps the standard cursor.
        Keys.InDialogue = true;
        Enter("Citizen");
        Assert.Equal("standard cursor", CursorName);
    }

    [Fact]
    public void CheckStatus_ListedPlayerIdsForCharacters1To6AndTheFaithSign()
    {
        Scenes.Load("game");
        Engine.Run(0.02f);
        Enter("Archbishop");
        // No cursor is set at all before a player id has been given.
        Assert.Null(CursorName);
        Player.PlayerID = 23; // listed for character 1
        Enter("Archbishop");
        Assert.Equal("talk cursor", CursorName);
        Get("Archbishop").SendMessage("OnMouseExit");
        Player.PlayerID = 47; // not listed
        Enter("Archbishop");
        Assert.Equal("standard cursor", CursorName);
        // Clicking with an unlisted id must not open the dialogue.
        Get("Archbishop").GetComponent<NpcMovement>().OnClick();
        Assert.Equal(0, Get("Dialogue").transform.localScale.x);

        // Faith 0 still gives the talk cursor; only a value below zero switches to take-over.
        Npc("Citizen").Faith = 0;
        Enter("Citizen");
        Assert.Equal("talk cursor", CursorName);
        Npc("Citizen").Faith = -1;
        Enter("Citizen");
        Assert.Equal("take-over cursor", CursorName);
    }

    [Fact]
    public void Job4_ClickOpensTheDialogueAtStage1()
    {
        Scenes.Load("game");
        OpenDialogue("Citizen");
        Assert.Equal(1, Get("Dialogue").transform.localScale.x);
        Assert.Equal(1f, Window.DialogueLevel);
        Assert.Equal("usual_citizen_male", Window.PersonImage.sprite.name);
        Assert.Equal("Jakob the miller", Window.PersonName.text);
        Assert.Equal("faith\t20/20", Window.FaithLevel.text);
        Assert.Equal("Let us talk.", Get("Question1_text").GetComponent<Text>().text);
        Assert.Equal("Farewell.", Get("Question2_text").GetComponent<Text>().text);
        Assert.False(Npc("Citizen").isMoving);
        AudioSource audio = Get("Citizen").GetComponent<AudioSource>();
        Assert.True(audio.isPlaying && audio.clip.name == "Talk");
        Assert.True(Keys.InDialogue);
        Assert.False(Keys.InGame);
    }

    [Fact]
    public void Stage1_HidesQuestions3To6LeftFromATopic()
    {
        Scenes.Load("game");
        OpenDialogue("Citizen");
        // Opening a topic shows Questions 3 to 6. After closing and reopening, stage 1 must hide
        // them again and clear the reaction line.
        Click("Question1");
        Click("Question4");
        Assert.True(Get("Question6").activeInHierarchy);
        Key(KeyCode.Escape);
        Enter("Citizen");
        Click("Citizen");
        Assert.Equal("Let us talk.", Get("Question1_text").GetComponent<Text>().text);
        Assert.All(new[] { "Question3", "Question4", "Question5", "Question6" }, q => Assert.False(Get(q).activeInHierarchy));
        Assert.Equal(string.Empty, Window.PersonReaction.text);
    }

    [Fact]
    public void Job5_AnAnswerLowersFaithAndFadesItsTopic()
    {
        // Starting at a known 60 lets the loss be checked: a faith of 40 after the answer would
        // show "-20 faith".
        PlayerPrefs.SetInt("Citizen_faith", 60);
        Scenes.Load("game");
        OpenDialogue("Citizen");
        Click("Question1");
        Assert.Equal(2f, Window.DialogueLevel);
        Assert.Equal("Jakob the miller: Good day to you. What do you want?", Window.PersonReaction.text);
        Click("Question2");
        // 2.2 is stage 2, topic 2.
        Assert.Equal(2.2f, Window.DialogueLevel);
        Assert.Equal("Jakob the miller: Miracles are signs of the Lord's love.", Window.PersonReaction.text);
        Click("Question3");

        int faith = Npc("Citizen").Faith;
        Assert.InRange(faith, 11, 55);
        Assert.Equal(faith, PlayerPrefs.GetInt("Citizen_faith"));
        // The answered flag is saved under the topic's button name followed by a number;
        // AnsweredTopicsBelongToOneCharacter shows that the same flag does not fade the Merchant's
        // topic.
        Assert.Equal(1, PlayerPrefs.GetInt("Question2_answered23"));
        Assert.Equal(2f, Window.DialogueLevel);
        Assert.Equal("faith\t" + faith + "/20", Window.FaithLevel.text);
        Assert.Equal("Jakob the miller: Miracles are signs of the Lord's love.", Window.PersonReaction.text);
        Assert.False(Get("Question2").GetComponent<Button>().interactable);
        // An answered topic's text fades to alpha 120/255, compared to three decimal places.
        Assert.Equal(120 / 255f, Get("Question2_text").GetComponent<Text>().color.a, 3);
        Assert.Equal("-" + (60 - faith) + " faith", Get("FaithText").GetComponent<Text>().text);
        // The faith change pops up within 0.3 s and is hidden again within a further 2.2 s.
        Engine.Run(0.3f);
        Assert.Equal(1, Get("FaithText").transform.localScale.x);
        Engine.Run(2.2f);
        Assert.Equal(0, Get("FaithText").transform.localScale.x);

        // At stage 2, Question5 ends the dialogue and the character walks again.
        Click("Question5");
        Assert.Equal(0, Get("Dialogue").transform.localScale.x);
        Assert.True(Npc("Citizen").isMoving);
        Assert.False(Keys.InDialogue);
    }

    [Fact]
    public void AnsweredTopicsAreFadedOnlyAtStage2AndQuestion6AnswersNothing()
    {
        PlayerPrefs.SetInt("Citizen_faith", 60);
        Scenes.Load("game");
        OpenDialogue("Citizen");
        Click("Question1");
        AnswerTopic(1);
        Assert.False(Get("Question1").GetComponent<Button>().interactable);
        int faith = Npc("Citizen").Faith;

        Click("Question2"); // topic 2.2, where Question1 is an answer
        Assert.True(Get("Question1").GetComponent<Button>().interactable);
        Assert.True(Get("Question1_text").GetComponent<Text>().color.a >= 1);
        // Question6 answers nothing: the stage returns to 2, faith is unchanged and topic 2 stays
        // pressable.
        Click("Question6");
        Assert.Equal(2f, Window.DialogueLevel);
        Assert.Equal(faith, Npc("Citizen").Faith);
        Assert.True(Get("Question2").GetComponent<Button>().interactable);

        // After reopening, Question1 is the stage 1 "Let us talk." line, which is never faded even
        // though topic 1 was answered.
        Click("Question5");
        Enter("Citizen");
        Click("Citizen");
        Assert.True(Get("Question1").GetComponent<Button>().interactable);
    }

    [Fact]
    public void AnsweredTopicsBelongToOneCharacter()
    {
        PlayerPrefs.SetInt("Question1_answered23", 1);
        Scenes.Load("game");
        OpenDialogue("Merchant");
        Click("Question1");
        Assert.True(Get("Question1").GetComponent<Button>().interactable);
    }

    [Fact]
    public void FaithLineShowsZeroWhenFaithIsUsedUp()
    {
        // Starting at 4, one answer takes faith below zero, and the label shows 0 instead of a
        // negative number.
        PlayerPrefs.SetInt("Citizen_faith", 4);
        Scenes.Load("game");
        OpenDialogue("Citizen");
        Click("Question1");
        AnswerTopic(4);
        Assert.True(Npc("Citizen").Faith < 0);
        Assert.Equal("faith\t0/20", Window.FaithLevel.text);
    }

    [Fact]
    public void Job6_TakingOverMovesThePlayerAndTheArchbishopWins()
    {
        // Both characters start below zero, so both can be taken over.
        PlayerPrefs.SetInt("Citizen_faith", -1);
        PlayerPrefs.SetInt("Archbishop_faith", -1);
        Scenes.Load("game");
        Appear("Citizen");
        Enter("Citizen");
        Assert.Equal("take-over cursor", CursorName);
        Sprite frame = Get("CitizenImage").GetComponent<Image>().sprite;
        Click("Citizen");
        // The take-over gives the player the id 23, moves the player onto the character and copies
        // its current frame. The character is then hidden with its collider off, and the possessed
        // count rises to 1.
        Assert.Equal(23, Player.PlayerID);
        Assert.True(Vector3.Distance(Get("Player").transform.position, Get("Citizen").transform.position) < 0.01f);
        Assert.Same(frame, Get("Player").GetComponent<Image>().sprite);
        Assert.Equal(0, Get("Citizen").transform.localScale.x);
        Assert.False(Get("Citizen").GetComponent<CircleCollider2D>().enabled);
        Assert.Equal("Invade", Get("Citizen").GetComponent<AudioSource>().clip.name);
        Assert.Equal(1, PlayerPrefs.GetInt("possessed"));
        Assert.False(Get("WinScreen").activeInHierarchy);

        // Taking over the Archbishop shows the win screen, saves the win and stores achievement
        // 1_9.
        Appear("Archbishop");
        Enter("Archbishop");
        Click("Archbishop");
        Assert.True(Get("WinScreen").activeInHierarchy);
        Assert.Equal(1, PlayerPrefs.GetInt("Win"));
        Assert.Equal(2, PlayerPrefs.GetInt("possessed"));
        Assert.True(Stored("1_9"));
    }

    [Fact]
    public void Job7_AchievementsReachSteam()
    {
        PlayerPrefs.SetInt("Merchant_faith", -1);
        Scenes.Load("game");
        // Starting the count at 9 makes one take-over decide which count achievements are stored,
        // as the next two asserts list.
        Player.possessedChars = 9;
        Appear("Merchant");
        Enter("Merchant");
        Click("Merchant");
        Assert.True(Stored("1_0") && Stored("1_8") && Stored("1_5"));
        Assert.False(Stored("1_4") || Stored("1_9") || Stored("1_1"));

        // With both faith counters at 4, one RandomFaith call stores achievements 1_1 and 1_2.
        Player.ChangedFaith = 4;
        Player.FullChangedFaith = 4;
        Npc("Citizen").Faith = 5;
        Npc("Citizen").RandomFaith();
        Assert.True(Stored("1_1") && Stored("1_2"));
    }

    [Fact]
    public void Job8_TabTogglesTheMapAndEscapePausesAndResumes()
    {
        Scenes.Load("game");
        // Tab opens the book and the map camera and plays the controller's sound; a second Tab
        // closes them.
        Key(KeyCode.Tab);
        Assert.True(Get("Book").activeInHierarchy && Get("CameraMap").activeInHierarchy);
        Assert.True(Get("KeyboardController").GetComponent<AudioSource>().isPlaying);
        Key(KeyCode.Tab);
        Assert.False(Get("Book").activeInHierarchy);
        Key(KeyCode.Tab);
        // With the map open, Escape only closes it; time keeps running.
        Key(KeyCode.Escape); // closes the map first
        Assert.False(Get("Book").activeInHierarchy);
        Assert.Equal(1f, Time.timeScale);

        // A second Escape pauses with timeScale 0. Tab is ignored while paused, and Escape
        // resumes.
        Key(KeyCode.Escape);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(1, Get("PauseScreen").transform.localScale.x);
        Key(KeyCode.Tab);
        Assert.False(Get("Book").activeInHierarchy);
        Key(KeyCode.Escape);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0, Get("PauseScreen").transform.localScale.x);
    }

    [Fact]
    public void EscapeClosesAnOpenDialogueBeforeItPauses()
    {
        Scenes.Load("game");
        OpenDialogue("Citizen");
        // Tab is ignored during a dialogue. Escape closes the dialogue first and lets the
        // character move again; only the next Escape pauses.
        Key(KeyCode.Tab);
        Assert.False(Get("Book").activeInHierarchy);
        Key(KeyCode.Escape);
        Assert.Equal(0, Get("Dialogue").transform.localScale.x);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Npc("Citizen").isMoving);
        Key(KeyCode.Escape);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void Job9_EscapeInTheMenuClosesTheSettingsThenQuits()
    {
        bool quit = false;
        // The quitting event is the only sign of a quit that the test can see.
        Application.quitting += () => quit = true;
        Scenes.Load("menu");
        Click("SettingsButton");
        Assert.Equal(1, Get("Settings").transform.localScale.x);
        // The first Escape closes the settings; only the second one quits.
        Key(KeyCode.Escape);
        Assert.Equal(0, Get("Settings").transform.localScale.x);
        Assert.False(quit);
        Key(KeyCode.Escape);
        Assert.True(quit);
    }

    [Fact]
    public void Job10_TheSoundSliderSetsEveryVolume()
    {
        Scenes.Load("menu");
        // One frame is played after setting the slider, before the saved value and the volumes are
        // checked.
        Get("SoundSlider").GetComponent<Slider>().value = 0.4f;
        Engine.Run(0.02f);
        Assert.Equal(0.4f, PlayerPrefs.GetFloat("sound"));
        Assert.Equal(0.4f, Get("Ambience").GetComponent<AudioSource>().volume);
        Assert.Equal(0.4f, Get("KeyboardController").GetComponent<AudioSource>().volume);
        // The saved volume must also reach the audio sources in the game scene.
        Engine.UnloadScene();
        Scenes.Load("game");
        Engine.Run(0.02f);
        Assert.Equal(0.4f, Get("Citizen").GetComponent<AudioSource>().volume);
    }

    [Fact]
    public void Job11_MarkersFadeInAfterHalfASecondAndResetWhenHidden()
    {
        Scenes.Load("game");
        Image marker = Get("Marker").GetComponent<Image>();
        Text text = Get("MarkerText").GetComponent<Text>();
        // Counting the frame inside Key, 0.48 s after Tab the marker is still clear, at 0.74 s it
        // is partly faded in and at 1.04 s it is fully visible. The text follows the same alpha.
        Key(KeyCode.Tab);
        Engine.Run(0.46f);
        Assert.Equal(0f, marker.color.a);
        Engine.Run(0.26f);
        Assert.InRange(marker.color.a, 0.1f, 0.9f);
        Assert.Equal(marker.color.a, text.color.a);
        Engine.Run(0.3f);
        Assert.Equal(1f, marker.color.a);
        Assert.Equal(1f, text.color.a);
        // Hiding the map sets both alphas straight back to 0.
        Key(KeyCode.Tab);
        Assert.Equal(0f, marker.color.a);
        Assert.Equal(0f, text.color.a);
    }

    [Fact]
    public void Job12_WaypointsTakeTheManagersTagAndAreDrawn()
    {
        Scenes.Load("game");
        var manager = Get("Waypoints").GetComponent<WaypointsManager>();
        // The manager in the scene must be the one held in Instance.
        Assert.Same(manager, WaypointsManager.Instance);
        Assert.All(manager.waypoints, w => Assert.Equal("Waypoint", w.tag));
        Assert.Contains(manager.GetRandomWaypoint(), manager.waypoints);
        string drawn = Printed(() => Get("Waypoints").SendMessage("OnDrawGizmos"));
        // Three gizmo spheres, one per waypoint, plus lines that join the route from (300, 0, 0)
        // to (300, 300, 0) and back to the origin.
        Assert.Equal(3, drawn.Split('\n').Count(l => l.StartsWith("[gizmo] sphere")));
        Assert.Contains("line (300.00, 300.00, 0.00) to (0.00, 0.00, 0.00)", drawn);
        Assert.Contains("line (300.00, 0.00, 0.00) to (300.00, 300.00, 0.00)", drawn);

        // A manager with no waypoints makes one at the origin under its own transform and returns
        // that same one on the next call.
        var empty = new GameObject("Empty").AddComponent<WaypointsManager>();
        Transform made = empty.GetRandomWaypoint();
        Assert.True(Vector3.Distance(made.position, Vector3.zero) == 0 && made.parent == empty.transform);
        Assert.Same(made, empty.GetRandomWaypoint());
    }

    [Fact]
    public void Job13_KeptObjectsOutliveTheLoad()
    {
        // After the menu has played a frame, Ambience and Screens survive the unload; Settings
        // does not.
        Scenes.Load("menu");
        Engine.Run(0.02f);
        Engine.UnloadScene();
        Scenes.Load("game");
        Assert.True(Get("Ambience") && Get("Screens"));
        Assert.Null(Get("Settings"));
    }

    [Fact]
    public void ScreensBeforeItsStartIsDestroyedByTheLoad()
    {
        // With no frame played, Screens is gone after the unload while Ambience remains.
        Scenes.Load("menu");
        Engine.UnloadScene();
        Assert.Null(Get("Screens"));
        Assert.True(Get("Ambience"));
    }
}
