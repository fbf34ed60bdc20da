// The host's part: builds a scene, runs the frame loop and takes typed commands, one a line, in
// place of the mouse and keyboard (see README.md). It ends at the end of input or on Application.Quit.
using System;
using System.Globalization;
using System.Linq;
using Steamworks;
using UnityEngine;
using UnityEngine.UI;

// Application.Quit calls this handler, so a quit from any script ends the whole process without
// returning to the input loop.
Application.quitting += () => Environment.Exit(0);
// Scenes.Load builds the menu only for "menu", so running with no argument or with any other name
// builds the game scene.
Scenes.Load(args.FirstOrDefault() ?? "game");
string input;
while ((input = Console.ReadLine()) != null)
{
    string[] words = input.Trim().Split(' ');
    // An empty or all-blank line trims and splits to a single empty word, so it is skipped and not
    // echoed.
    if (words[0] == "") continue;
    Console.WriteLine("> " + input.Trim());
    // Only these five commands take an object name. A bare "show" leaves target null, skips the
    // "show when target" case and prints the global state instead.
    bool named = words.Length > 1 && "enter exit click slide show".Split(' ').Contains(words[0]);
    GameObject target = named ? Scenes.Get(words[1]) : null;
    // Stopping here on an unknown name lets the cases below use target without a null check.
    if (named && !target) { Console.WriteLine("no object " + words[1]); continue; }
    switch (words[0])
    {
        case "key":
            // The key counts as released only in the next frame, so one frame is run for the
            // scripts to see it. Math.Round(0.02 / 0.02) gives exactly one frame.
            Engine.ReleaseKey(Enum.Parse<KeyCode>(words[1]));
            Engine.Run(0.02f);
            break;
        case "enter":
        case "exit":
            // The mouse reaches only an object whose collider is on.
            if (target.GetComponent<CircleCollider2D>()?.enabled == true) target.SendMessage(words[0] == "enter" ? "OnMouseEnter" : "OnMouseExit");
            else Console.WriteLine("nothing to point at");
            break;
        case "click":
            Button button = target.GetComponent<Button>();
            // A button can be pressed only when it is interactable and visible. The click is
            // refused on an inactive object, or when it or any parent has zero x scale.
            if (button && button.interactable && Visible(target)) button.onClick.Invoke();
            else Console.WriteLine("nothing to click");
            break;
        case "slide":
            // The value is read with a dot as the decimal separator, whatever the system culture.
            // It reaches onValueChanged only when it differs from the current value.
            target.GetComponent<Slider>().value = float.Parse(words[2], CultureInfo.InvariantCulture);
            break;
        case "wait":
            // Time is played in whole frames of 0.02 s: "wait 1" runs Math.Round(1 / 0.02) = 50
            // frames.
            Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
            break;
        case "load":
            // Objects whose root was passed to DontDestroyOnLoad survive the unload and sit beside
            // the new scene.
            Engine.UnloadScene();
            Scenes.Load(words[1]);
            break;
        case "gizmos":
            Scenes.Get("Waypoints").SendMessage("OnDrawGizmos");
            break;
        case "show" when target:
            Show(target);
            break;
        case "show":
            Console.WriteLine($"cursor: {Cursor.current?.name ?? "standard"}, time scale: {Time.timeScale}, achievements stored: {string.Join(", ", SteamUserStats.Stored)}");
            break;
        default:
            Console.WriteLine("commands: key Tab|Escape, enter/exit/click/show NAME, slide NAME VALUE, wait SECONDS, load menu|game, gizmos, show");
            break;
    }
}

// Active, and hidden by no zero scale on it or a parent.
static bool Visible(GameObject go)
{
    if (!go.activeInHierarchy) return false;
    // Only the x component of each scale is tested. The scenes hide panels by setting the whole
    // scale to zero.
    for (Transform t = go.transform; t != null; t = t.parent) if (t.localScale.x == 0) return false;
    return true;
}

static void Show(GameObject go)
{
    Console.WriteLine($"{go.name}: {(go.activeInHierarchy ? "active" : "inactive")}, position {go.transform.position}, scale {go.transform.localScale}");
    if (go.GetComponent<Text>() is Text text) Console.WriteLine($"  Text \"{text.text}\" {text.color}");
    if (go.GetComponent<Image>() is Image image) Console.WriteLine($"  Image {image.sprite?.name ?? "none"} {image.color}");
    if (go.GetComponent<AudioSource>() is AudioSource audio) Console.WriteLine($"  AudioSource {audio.clip?.name ?? "none"}, volume {audio.volume}{(audio.isPlaying ? ", played" : "")}");
    if (go.GetComponent<Button>() is Button button) Console.WriteLine($"  Button {(button.interactable ? "interactable" : "not interactable")}");
}
