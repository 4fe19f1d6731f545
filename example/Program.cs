using System;
using System.IO;
using System.Linq;
using UnityEngine;

// The host: loads the first scene, then runs frames and takes typed taps and events from standard input.
//   wait SECONDS              run the game for that long
//   tap OBJECT [N]            touch the button on that object (the Nth shown of that name, from 0: list entries share names)
//   send OBJECT METHOD [ARG]  a message from the engine or from gameplay (a kick, a kill, ...)
//   alert N                   answer the open native alert with button N
//   show OBJECT               print the texts under that object
public static class Program
{
    public static void Main()
    {
        if (Environment.GetEnvironmentVariable("GAME_PREFS") == null)
            Environment.SetEnvironmentVariable("GAME_PREFS", Path.Combine(Directory.GetCurrentDirectory(), "game.prefs"));
        Views.Register();
        Application.LoadLevel("Main");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] word = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (word.Length == 0 || word[0].StartsWith("#")) continue;
            Console.WriteLine("> " + line.Trim());
            try { Run(word); }
            catch (Exception e) { Console.WriteLine("error: " + e.GetBaseException().Message); }
        }
    }

    static void Run(string[] word)
    {
        switch (word[0])
        {
            case "wait":
                Engine.Run(float.Parse(word[1], System.Globalization.CultureInfo.InvariantCulture));
                break;
            case "tap":
                GameObject target = Engine.AllObjects.FindAll(o => o.name == word[1] && o.active).ElementAtOrDefault(word.Length > 2 ? int.Parse(word[2]) : 0);
                CGMButton button = target == null ? null : target.GetComponent<CGMButton>();
                if (button == null) { Console.WriteLine("no button " + word[1]); break; }
                Input.Tap();
                button.Tap();
                Engine.Step();
                break;
            case "send":
                GameObject receiver = Find(word[1]);
                if (receiver == null) { Console.WriteLine("no object " + word[1]); break; }
                Engine.Send(receiver, word[2], word.Length > 3 ? word[3] : null);
                Engine.Step();
                break;
            case "alert":
                NativeAlertView.Answer(int.Parse(word[1]));
                Engine.Step();
                break;
            case "show":
                GameObject shown = Find(word[1]);
                if (shown == null) { Console.WriteLine("no object " + word[1]); break; }
                foreach (GameObject o in Engine.AllObjects)
                {
                    if (!o.active || !Under(o.transform, shown.transform)) continue;
                    TextMesh mesh = o.GetComponent<TextMesh>();
                    fgSpriteTextMesh sprite = o.GetComponent<fgSpriteTextMesh>();
                    GUIText gui = o.GetComponent<GUIText>();
                    if (mesh != null && !string.IsNullOrEmpty(mesh.text)) Console.WriteLine("  " + o.name + ": " + mesh.text);
                    if (sprite != null && !string.IsNullOrEmpty(sprite.Text)) Console.WriteLine("  " + o.name + ": " + sprite.Text);
                    if (gui != null && gui.enabled && !string.IsNullOrEmpty(gui.text)) Console.WriteLine("  " + o.name + ": " + gui.text);
                }
                break;
            default:
                Console.WriteLine("commands: wait SECONDS | tap OBJECT [N] | send OBJECT METHOD [ARG] | alert N | show OBJECT");
                break;
        }
    }

    static bool Under(Transform t, Transform top)
    {
        for (; t != null; t = t.parent) if (t == top) return true;
        return false;
    }

    static GameObject Find(string name)
    {
        return GameObject.Find(name) ?? Engine.FindAny(name);
    }
}
