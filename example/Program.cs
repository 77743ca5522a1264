// The start: does the Unity player's part. It builds the scenes, loads MainMenu and runs frames on typed commands.
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Split keeps at most four pieces, so the last piece holds the rest of the line with its spaces:
// "set Title text Hello there" gives the value "Hello there".
Scenes.Register(args);
Engine.LoadScene("MainMenu");
string line;
while ((line = Console.ReadLine()) != null)
{
    switch (line.Split(' ', 4, StringSplitOptions.RemoveEmptyEntries))
    {
        case ["click", var name, var method, .. var arg]:
            // The optional argument is sent as an int when it parses and as text otherwise. "click
            // InGameUI WatchVideo" sends null, so only a parameterless method can match.
            Find(name)?.SendMessage(method, arg.Length == 0 ? null : int.TryParse(arg[0], out int number) ? number : arg[0]);
            break;
        case ["set", var name, var field, var value]:
            if (Find(name) is { } target)
                Set(target, field, value);
            break;
        case ["wait", var seconds]:
            // The time is cut to whole 60 Hz frames: "wait 0.5" runs 30 frames of 1/60 s. Each
            // frame is followed by a 16 ms sleep to stay near real time.
            for (int frames = (int)(float.Parse(seconds, CultureInfo.InvariantCulture) * 60); frames > 0; frames--)
            {
                Engine.Frame(1 / 60f);
                Thread.Sleep(16);
            }
            break;
        case ["show"]:
            Show();
            break;
        case []:
            break;
        default:
            Console.WriteLine("Commands: click OBJECT METHOD [ARG] | set OBJECT FIELD VALUE | wait SECONDS | show");
            break;
    }
}

static GameObject Find(string name)
{
    var found = GameObject.Find(name);
    if (found == null)
        Console.WriteLine("No active object " + name);
    return found;
}

static void Set(GameObject target, string field, string value)
{
    // Only public instance fields are found, and the first component that has the field gets the
    // value.
    foreach (var component in target.GetComponents<Component>())
        if (component.GetType().GetField(field) is { } found)
        {
            // ChangeType parses with the invariant culture, so "1.5" works for a float field. Text
            // that doesn't fit the field's type throws.
            found.SetValue(component, Convert.ChangeType(value, found.FieldType, CultureInfo.InvariantCulture));
            return;
        }
    Console.WriteLine("No field " + field + " on " + target.name);
}

static void Show()
{
    Console.WriteLine("Scene " + SceneManager.GetActiveScene().name + ":");
    foreach (var o in Engine.Objects.Where(o => o.activeInHierarchy))
        Console.WriteLine("  " + o.name + (o.GetComponent<Text>() is Text text ? ": " + text.text : "")
            + (o.GetComponent<Button>() is Button button ? (button.interactable ? " [button]" : " [locked]") : ""));
}
