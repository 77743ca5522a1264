// The start: does the Unity player's part. It builds the scenes, loads MainMenu and runs frames on typed commands.
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

Scenes.Register(args);
Engine.LoadScene("MainMenu");
string line;
while ((line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
    var target = words.Length > 1 ? GameObject.Find(words[1]) : null;
    if (words.Length > 1 && words[0] != "wait" && target == null)
        Console.WriteLine("No active object " + words[1]);
    else if (words.Length >= 3 && words[0] == "click")
        target.SendMessage(words[2], words.Length > 3 ? words[3] : null);
    else if (words.Length == 4 && words[0] == "set")
        Set(target, words[2], words[3]);
    else if (words.Length == 2 && words[0] == "wait")
        for (int frames = (int)(float.Parse(words[1], CultureInfo.InvariantCulture) * 60); frames > 0; frames--)
        {
            Engine.Frame(1 / 60f);
            Thread.Sleep(16);
        }
    else if (words.Length == 1 && words[0] == "show")
        Show();
    else if (words.Length > 0)
        Console.WriteLine("Commands: click OBJECT METHOD [ARG] | set OBJECT FIELD VALUE | wait SECONDS | show");
}

static void Set(GameObject target, string field, string value)
{
    foreach (var component in target.GetComponents<Component>())
        if (component.GetType().GetField(field) is { } found)
        {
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
