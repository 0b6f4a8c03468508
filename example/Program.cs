/*
 * Runs the game from standard input: once the scenes are registered and Intro is loaded, each line
 * becomes one command, and the screen is printed after it. Command moves the shared Engine forward
 * in 1/60 s frames: many frames for wait, and one after a key, move or click. Print then reads the
 * same Engine.Objects list. The loop ends when input runs out or something sets
 * Application.quitCalled.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the host: starts with the Intro, runs one command a line and prints the screen as text
/// after each, until the input ends or the game quits.
/// </summary>
public static class Program
{
    const float Frame = 1f / 60;

    public static void Main()
    {
        // The invariant culture makes the "0.##" positions print with a decimal point, whatever
        // the machine's settings.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Register();
        Engine.Load("Intro");
        Print();
        string line;
        while (!Application.quitCalled && (line = Console.ReadLine()) != null)
        {
            Command(line);
            Print();
        }
    }

    /// <summary>
    /// wait S; a KeyCode's name; left or right (the Move action); click NAME [NUMBER].
    /// </summary>
    public static void Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        if (words[0] == "wait")
        {
            // Seconds round to whole frames at 60 a second: "wait 0.5" runs 30 frames, and "wait
            // 0.01" gives 0.6, which rounds to 1.
            int frames = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) * 60);
            for (int i = 0; i < frames; i++)
            {
                Engine.Frame(Frame);
            }
            // Returns before the single frame at the end, which only the other commands need.
            return;
        }
        if (words[0] == "left" || words[0] == "right")
        {
            Vector2 direction = new Vector2(words[0] == "left" ? -1 : 1, 0);
            // With no active PlayerController, as in the menus, the ?. skips the call and only the
            // frame runs.
            UnityEngine.Object.FindObjectOfType<PlayerController>()?.Move(new InputAction.CallbackContext(true, direction));
        }
        else if (words[0] == "click" && words.Length > 1)
        {
            // Words after the name become float arguments, so "click NAME 0.5" looks for methods
            // named NAME with one parameter and passes 0.5f.
            object[] args = words.Skip(2).Select(w => (object)float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
            // ToList copies the components first, so a called method can add objects without
            // breaking the walk. Every active component with a public method of that name and
            // argument count is called, not only the first.
            foreach (Component component in Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Component>()).ToList())
            {
                component.GetType().GetMethods().FirstOrDefault(m => m.Name == words[1] && m.GetParameters().Length == args.Length)?.Invoke(component, args);
            }
        }
        else if (Enum.TryParse(words[0], out KeyCode key))
        {
            Engine.Press(key);
        }
        else
        {
            Console.WriteLine("unknown command: " + line);
            return;
        }
        // One frame follows each key, move or click, so Update and any due timers react before the
        // screen prints.
        Engine.Frame(Frame);
    }

    /// <summary>
    /// The scene's name, its active texts, images and sprites with their positions, animations,
    /// and the sounds playing.
    /// </summary>
    static void Print()
    {
        Console.WriteLine("== " + SceneManager.GetActiveScene().name);
        List<string> sounds = new List<string>();
        foreach (GameObject o in Engine.Objects.Where(o => o.activeInHierarchy))
        {
            Vector3 p = o.transform.position;
            string at = " (" + p.x.ToString("0.##") + ", " + p.y.ToString("0.##") + ")";
            foreach (TMP_Text text in o.GetComponents<TMP_Text>().Where(t => t.text != ""))
            {
                Console.WriteLine("  " + o.name + ": \"" + text.text + "\"");
            }
            foreach (Image image in o.GetComponents<Image>())
            {
                Console.WriteLine("  " + o.name + ": " + image.sprite?.name + at);
            }
            foreach (SpriteRenderer sprite in o.GetComponents<SpriteRenderer>().Where(r => r.enabled))
            {
                Console.WriteLine("  " + o.name + ": " + sprite.sprite?.name + at);
            }
            foreach (Animator animator in o.GetComponents<Animator>().Where(a => a.state != null))
            {
                Console.WriteLine("  " + o.name + " animation: " + animator.state);
            }
            sounds.AddRange(o.GetComponents<AudioSource>().Where(s => s.isPlaying).Select(s => s.clip?.name ?? o.name));
        }
        Console.WriteLine("  sounds: " + string.Join(", ", sounds));
    }
}
