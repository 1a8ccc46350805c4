// The start: does the engine's part. It registers the scenes, loads the splash, runs the frames and
// feeds the player's input from the file named on the command line, one line each:
//   <frame> touch <x> began|ended       (x up to 400 is the left half of the 800-wide screen)
//   <frame> touch <x> moved <to>        (the touch at x slides to x to)
//   <frame> axis Horizontal <value>
//   <frame> click help|play|replay      (the scenes' buttons)
//   <frame> quit
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnitySampleAssets._2D;
using UnitySampleAssets.CrossPlatformInput;
using Object = UnityEngine.Object;

public static class Program
{
    public static void Main(string[] args)
    {
        var input = new List<(int frame, Action act)>();
        foreach (var line in File.ReadAllLines(args[0]))
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            int frame = 0;
            Action act = words.Length > 1 && int.TryParse(words[0], out frame) ? Parse(words) : null;
            if (act == null)
                Console.WriteLine("skipped, can't read: " + line);
            else
                input.Add((frame, act));
        }

        Scenes.Register();
        UnityEngine.Random.InitState(1);
        SceneManager.LoadScene(0);
        int last = input.Count == 0 ? 0 : input.Max(i => i.frame);
        for (int frame = 1; frame <= last; frame++)
        {
            input.Where(i => i.frame == frame).ToList().ForEach(i => i.act());
            if (frame > last)
                break;
            Engine.Frame();
            if (frame % 50 == 0)
                Status(frame);
        }
        Console.WriteLine("MainUserXML:\n" + PlayerPrefs.GetString("MainUserXML"));
        Console.WriteLine("Highscores:\n" + PlayerPrefs.GetString("Highscores"));

        Action Parse(string[] w)
        {
            float value = 0;
            if (w.Length == 2 && w[1] == "quit")
                return () => last = 0;
            if (w.Length == 4 && w[1] == "touch" && float.TryParse(w[2], out value) && (w[3] == "began" || w[3] == "ended"))
                return () => Touch(value, w[3] == "began");
            if (w.Length == 5 && w[1] == "touch" && w[3] == "moved" && float.TryParse(w[2], out value) && float.TryParse(w[4], out float to))
                return () => Move(value, to);
            if (w.Length == 4 && w[1] == "axis" && float.TryParse(w[3], out value))
                return () => CrossPlatformInputManager.SetAxis(w[2], value);
            return w.Length == 3 && w[1] == "click" ? Click(w[2]) : null;
        }
    }

    /// <summary>A touch that began; or the end of the touch at that x.</summary>
    public static void Touch(float x, bool began)
    {
        var touch = new UnityEngine.Touch { position = new Vector2(x, 100), phase = began ? TouchPhase.Began : TouchPhase.Ended };
        int i = Input.touches.FindIndex(t => t.position.x == x);
        if (began)
            Input.touches.Add(touch);
        else if (i >= 0)
            Input.touches[i] = touch;
    }

    /// <summary>The touch at x slides to the x given.</summary>
    public static void Move(float x, float to)
    {
        int i = Input.touches.FindIndex(t => t.position.x == x);
        if (i >= 0)
            Input.touches[i] = new UnityEngine.Touch { position = new Vector2(to, 100), phase = TouchPhase.Moved };
    }

    /// <summary>A button of the scene that is loaded; a button that isn't there does nothing.</summary>
    public static Action Click(string button) => button switch
    {
        "help" => () => Object.FindObjectOfType<GlobalSceneSettings>()?.objHelpImage.GetComponent<AddForse>().enabled = true,
        "play" => () => Object.FindObjectOfType<PageManager>()?.ToGame(),
        "replay" => () => Object.FindObjectOfType<GlobalSceneSettings>()?.ReloadGameScene(),
        _ => null
    };

    static void Status(int frame)
    {
        var player = Object.FindObjectOfType<PlatformerCharacter2D>();
        Console.WriteLine($"frame {frame} scene {SceneManager.GetActiveScene().buildIndex} score {GlobalSceneSettings.Score}"
            + $" speed {GlobalSceneSettings.gameSpeed:0.0000} coins {GlobalSceneSettings.Coins}"
            + $" player {(player ? player.transform.position.ToString() : "-")} grounded {PlatformerCharacter2D.grounded}"
            + $" fuel {PlatformerCharacter2D.CurrentRushTime:0.00}");
    }
}
