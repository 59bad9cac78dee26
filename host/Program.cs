using System;
using System.Linq;
using DalbeNix.Menus;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: builds the game scene, starts the engine stand-in and runs the player loop, driven
/// by typed lines: "click NAME" presses the button of that name, "wait SECONDS" lets time pass,
/// "quit" ends. After each line it prints the open menus, their texts and sliders, and the log.
/// </summary>
public static class Program
{
    public static void Main()
    {
        EngineHost.EchoLog = false;
        var log = new System.Collections.Generic.List<string>();
        GameScene.Register();
        EngineHost.Start();
        Application.logMessageReceived += (message, trace, type) => log.Add(type == LogType.Log ? message : $"[{type}] {message}");
        EngineHost.Step();
        Console.WriteLine(Screen(log));

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', 2);
            if (words[0] == "quit") break;
            if (words[0] == "click" && words.Length == 2)
            {
                if (!EngineHost.Click(words[1])) Console.WriteLine($"Nothing named {words[1]} to click.");
                EngineHost.Step();
            }
            else if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float seconds))
                EngineHost.Advance(seconds);
            else
            {
                Console.WriteLine("Commands: click NAME, wait SECONDS, quit");
                continue;
            }
            Console.WriteLine(Screen(log));
        }
    }

    /// <summary>What a player would see: each open menu with its texts, sliders and buttons, then the new log lines.</summary>
    public static string Screen(System.Collections.Generic.List<string> log)
    {
        var lines = new System.Collections.Generic.List<string>();
        foreach (var menu in MenuManager.Instance.DisplayedMenus)
        {
            lines.Add($"[{menu.name}] {menu.state}");
            foreach (var text in menu.GetComponentsInChildren<TMP_Text>())
                lines.Add($"  {text.name}: {text.text}");
            foreach (var slider in menu.GetComponentsInChildren<Slider>())
                lines.Add($"  {slider.name}: {slider.value:0.##}/{slider.maxValue:0.##}");
            var marks = Marks(menu);
            if (marks.Length > 0) lines.Add("  marks: " + string.Join(" ", marks));
            var buttons = menu.GetComponentsInChildren<Button>().Where(b => b.interactable).Select(b => b.name).ToList();
            if (buttons.Count > 0) lines.Add("  buttons: " + string.Join(", ", buttons));
        }
        lines.AddRange(log.Select(l => "log: " + l));
        log.Clear();
        return string.Join("\n", lines);
    }

    /// <summary>A menu's level bar: C completed, A active, U upcoming, * with a new style.</summary>
    public static string[] Marks(Menu menu) => menu.GetComponentsInChildren<Game.LevelDisplay>().Select(m =>
        (m.GetComponent<Image>().color == Color.green ? "C" : m.GetComponent<Image>().color == Color.yellow ? "A" : "U")
        + (m.transform.Find("NewStyle").gameObject.activeSelf ? "*" : "")).ToArray();
}
