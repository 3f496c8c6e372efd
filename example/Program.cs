// The start: does the host's part of the engine. It builds the game's three scenes, loads the
// first and plays them from commands typed on standard input, one a line (see README.md).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host {
    /// <summary>
    /// Runs scene 0, then passes each line of standard input to Run. It stops at end of input or
    /// once a script has called Application.Quit, which sets Engine.quit. The flag is tested before
    /// reading, so no further line is consumed after a quit.
    /// </summary>
    public static void Main() {
        Start();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null) {
            Run(line);
        }
    }

    /// <summary>A new run: the scenes registered and scene 0 loaded.</summary>
    public static void Start() {
        // AddScene numbers each scene by the current length of the build list. Clearing it first
        // keeps Splash, Menu and Game at indices 0, 1 and 2 on every call to Start.
        Engine.Reset();
        Scenes.Register();
        Engine.Load(0);
    }

    /// <summary>
    /// Walks the loaded scene depth-first from its roots, inactive objects included. The first
    /// exact name match wins, and the result is null when nothing matches or no scene is loaded.
    /// </summary>
    public static GameObject Find(string name) => Engine.Objects().FirstOrDefault(o => o.name == name);

    public static void Run(string line) {
        try {
            // Empty entries are dropped, so runs of spaces don't add words. Do returns false when
            // no case both matches the first word and has the right word count, e.g. "wait" with
            // no number.
            if (!Do(line.Split(' ', StringSplitOptions.RemoveEmptyEntries))) {
                Console.WriteLine("unknown command: " + line);
            }
        } catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException) {
            Console.WriteLine("bad value in: " + line);
        }
    }

    static bool Do(string[] words) {
        switch (words.Length == 0 ? "" : words[0]) {
            case "wait" when words.Length == 2: {
                // Steps 0.1 s frames while more than 0.05 is left, so the wait rounds to whole
                // frames. For "wait 0.25", left goes 0.25, 0.15, then just under 0.05 and stops: 2
                // frames. "wait 0.05" or anything smaller runs none.
                for (double left = Number(words[1]); left > 0.05 && !Engine.quit; left -= 0.1) {
                    Engine.Step(0.1f);
                }
                return true;
            }
            case "send" when words.Length == 3 || words.Length == 4: {
                // Three words send a null argument. A fourth word is sent as an int when it parses
                // as one, otherwise as the string itself.
                object argument = words.Length == 3 ? null : int.TryParse(words[3], out int number) ? number : words[3];
                Named(words[1], true)?.SendMessage(words[2], argument);
                return true;
            }
            case "set" when words.Length == 4: {
                GameObject target = Named(words[1], false);
                // Named is called with active false, so fields on inactive objects can be set. The
                // first component whose type has a public field of that name, static or instance,
                // receives the value.
                Component owner = target?.GetComponents<Component>().FirstOrDefault(c => c.GetType().GetField(words[2]) != null);
                FieldInfo field = owner?.GetType().GetField(words[2]);
                if (field != null) {
                    // Invariant culture makes "0.5" parse everywhere. A field type that can't be
                    // built from a string throws InvalidCastException, which Run reports as a bad
                    // value.
                    field.SetValue(owner, Convert.ChangeType(words[3], field.FieldType, CultureInfo.InvariantCulture));
                } else if (target != null) {
                    Console.WriteLine("no field " + words[2] + " on " + words[1]);
                }
                return true;
            }
            case "click" when words.Length == 2: {
                // A missing or inactive object yields an empty array, so no handler runs. Each
                // handler gets a fresh, empty event.
                foreach (IPointerClickHandler handler in Named(words[1], true)?.GetComponents<IPointerClickHandler>() ?? new IPointerClickHandler[0]) {
                    handler.OnPointerClick(new PointerEventData());
                }
                return true;
            }
            // Only names or numbers that parse as a KeyCode match; anything else falls through to
            // "unknown command". The key is queued and seen by Input.GetKeyUp only during the next
            // Step, so a "wait" must follow.
            case "key" when words.Length == 2 && Enum.TryParse(words[1], out KeyCode key): {
                Engine.ReleaseKey(key);
                return true;
            }
            case "mouse" when words.Length == 3: {
                // Screen coordinates, queued like keys for the next Step.
                Engine.Click((float)Number(words[1]), (float)Number(words[2]));
                return true;
            }
            case "enter" when words.Length == 3:
            case "exit" when words.Length == 3: {
                // The trigger must be active but the other object need not be. It is passed its
                // first Collider, or null if it has none.
                GameObject trigger = Named(words[1], true), other = Named(words[2], false);
                if (trigger != null && other != null) {
                    trigger.SendMessage(words[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", other.GetComponent<Collider>());
                }
                return true;
            }
            case "show" when words.Length == 1: {
                Console.WriteLine("scene " + Engine.Loaded.buildIndex + " " + Engine.Loaded.name + ", timeScale " + Time.timeScale);
                foreach (GameObject root in Engine.Loaded.GetRootGameObjects()) {
                    Show(root, "");
                }
                return true;
            }
            default:
                return false;
        }
    }

    /// <summary>
    /// Invariant culture keeps '.' as the decimal separator whatever the machine's locale.
    /// </summary>
    static double Number(string word) => double.Parse(word, CultureInfo.InvariantCulture);

    /// <summary>
    /// Prints why and returns null when the object is missing or, with active set, when it or any
    /// parent is inactive.
    /// </summary>
    static GameObject Named(string name, bool active) {
        GameObject found = Find(name);
        if (found == null) {
            Console.WriteLine("no object " + name);
        } else if (active && !found.activeInHierarchy) {
            Console.WriteLine(name + " is not active");
        } else {
            return found;
        }
        return null;
    }

    /// <summary>
    /// Prints one line per object, with children indented two more spaces. Defaults are left out:
    /// active, Untagged, a position at the origin, and no components. The Transform isn't in the
    /// component list, so a bare object shows no brackets.
    /// </summary>
    static void Show(GameObject shown, string indent) {
        Vector3 at = shown.transform.position;
        string[] scripts = shown.GetComponents<Component>().Select(Describe).ToArray();
        Console.WriteLine(indent + shown.name + (shown.activeSelf ? "" : " inactive") + (shown.tag == "Untagged" ? "" : " tagged " + shown.tag)
            + (at.x == 0 && at.y == 0 && at.z == 0 ? "" : " at " + at) + (scripts.Length == 0 ? "" : " [" + string.Join(", ", scripts) + "]"));
        for (int i = 0; i < shown.transform.childCount; i++) {
            Show(shown.transform.GetChild(i).gameObject, indent + "  ");
        }
    }

    /// <summary>
    /// Arms are tried in order, so Text, Slider, Button and Rigidbody get their own form before the
    /// Behaviour test. The slider's "0.##" prints 100 as "100" and 0.333 as "0.33".
    /// </summary>
    static string Describe(Component script) => script switch {
        Text text => "Text \"" + text.text + "\"",
        Slider slider => "Slider " + slider.value.ToString("0.##", CultureInfo.InvariantCulture),
        Button button => button.interactable ? "Button" : "Button not interactable",
        Rigidbody body => body.isKinematic ? "Rigidbody kinematic" : "Rigidbody",
        Behaviour { enabled: false } => script.GetType().Name + " disabled",
        _ => script.GetType().Name
    };
}
