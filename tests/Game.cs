using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Plays the start's commands on its scenes, as the program does, and finds their objects.
/// </summary>
static class Game
{
    public const string Board = "Case/Motherboard Slot/ASUS P8P67_Final(Clone)";
    public const string Socket = Board + "/GameObject/LGA-1156 socket with Core i7-2600K";

    /// <summary>
    /// Plays the lines and returns what they printed.
    /// </summary>
    public static string Run(params string[] lines)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            foreach (string line in lines)
            {
                Host.Run(line);
            }
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    /// <summary>
    /// The Tutorial scene from the main menu, with the tutorial ended by Q.
    /// </summary>
    public static void Tutorial()
    {
        Host.Start();
        Run("click Canvas/Main Menu/Free Play", "press Q");
    }

    /// <summary>
    /// The lines of tutorial.txt, which plays the whole tutorial from the main menu.
    /// </summary>
    public static string[] TutorialScript()
    {
        return File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "tutorial.txt"));
    }

    public static string Select(string category, int slot = 1)
    {
        return Run("press I", "click Canvas/Inventory/" + category, "click Canvas/Inventory/Slot " + slot);
    }

    public static string Mount(string category, string slot)
    {
        return Select(category) + Run("click " + slot);
    }

    public static GameObject Find(string path)
    {
        return Host.Find(path);
    }

    public static T Get<T>(string path)
    {
        return Host.Find(path).GetComponent<T>();
    }

    public static GameController Controller
    {
        get { return Get<GameController>("Player/Main Camera"); }
    }

    public static int Stock(string prefab)
    {
        GameController ctrl = Controller;
        return ctrl.itemQuantities[ctrl.itemsInInventory.FindIndex(p => p.name == prefab)];
    }
}
