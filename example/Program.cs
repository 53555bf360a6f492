/*
 * Reads commands from standard input, one per line, and drives Loop with them: after
 * Scenes.Register, the scene named by the first argument (or "Intro") is started. Each line then
 * goes through Step until Loop.running turns false or input ends, and Loop.Quit runs last. Step
 * either sets the mouse, clicks a button, moves a slider, prints Loop.Show, or advances frames.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static int Main(string[] args)
    {
        Scenes.Register();
        Loop.Begin(args.Length > 0 ? args[0] : "Intro");
        string line;
        while (Loop.running && (line = Console.ReadLine()) != null)
        {
            Step(line);
        }
        Loop.Quit();
        return 0;
    }

    public static void Step(string line)
    {
        // A blank line gives no words, so FirstOrDefault yields null and the null case ignores it.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string name = string.Join(" ", words.Skip(1));
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "mouse":
                Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
                break;
            case "click":
                Button button = Loop.Find(name)?.GetComponent<Button>();
                if (button && button.interactable)
                {
                    button.onClick.Invoke();
                }
                break;
            case "slide":
                // The last word is the value and the words between are the object name, so "slide
                // Music Volume 0.5" sets the slider on "Music Volume" to 0.5.
                Loop.Find(string.Join(" ", words.Skip(1).SkipLast(1))).GetComponent<Slider>().value = Number(words.Last());
                break;
            case "show":
                Console.Write(Loop.Show());
                break;
            default:
                // A line like "3 LeftArrow" calls Loop.Frame three times, each time with
                // ["LeftArrow"]; a first word that is no integer throws here.
                for (int i = int.Parse(words[0]); i > 0; i--)
                {
                    Loop.Frame(words.Skip(1).ToArray());
                }
                break;
        }
    }

    private static float Number(string text)
    {
        // Invariant culture makes "0.5" parse the same under any system locale.
        return float.Parse(text, CultureInfo.InvariantCulture);
    }
}
