// The example host: plays Unity's part for the game's scripts. It loads a scene, runs frames and reads
// commands from standard input, one a line, printing a short status after each.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// The optional first argument names the scene to load, otherwise "Whispering Meadows". The
    /// loop ends at end of input or on "quit". Any exception a command throws is printed as "error:
    /// " plus its message, and the session goes on.
    /// </summary>
    public static void Main(string[] _args)
    {
        string dataPath = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
        // Set before the scene loads. SaveManager builds its file path from persistentDataPath on
        // each access, so saves then go under this folder.
        if (dataPath != null) Application.persistentDataPath = dataPath;

        Scenes.Load(_args.Length > 0 ? _args[0] : "Whispering Meadows");
        Console.WriteLine(Status());

        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            try
            {
                Console.WriteLine(Run(line.Trim()));
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
    }

    /// <summary>Runs one command, then a frame, and returns the status or what went wrong.</summary>
    public static string Run(string _command)
    {
        // Splits only at the first space, so everything after the command word stays whole:
        // "toggle Mouse Use" gives the command "toggle" and the name "Mouse Use".
        string[] words = _command.Split(' ', 2);
        string rest = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "down":
                InputSystem.Press(rest);
                break;
            case "up":
                InputSystem.Release(rest);
                break;
            case "click":
                string[] names = rest.Split(' ');
                // The first word names a behaviour type and the second names a public method on
                // it; the first behaviour of that type that is found is used.
                MonoBehaviour target = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(b => b.GetType().Name == names[0]);
                MethodInfo method = target?.GetType().GetMethod(names.Length > 1 ? names[1] : "");
                if (method == null) return "no such button: " + rest;
                // Each parameter receives null, which reflection turns into the default value for
                // value types. An overloaded method name makes GetMethod throw, and Main prints
                // that as an error.
                method.Invoke(target, new object[method.GetParameters().Length]);
                break;
            case "toggle":
                Toggle toggle = Find(rest)?.GetComponent<Toggle>();
                if (toggle == null) return "no such toggle: " + rest;
                // Flipping always changes the value, so the Toggle's onValueChanged listeners
                // always run.
                toggle.isOn = !toggle.isOn;
                break;
            case "slide":
                // The number follows the last space, so the slider name may contain spaces: "slide
                // SFX Volume 0.5" finds "SFX Volume" and sets 0.5. Invariant culture keeps "." as
                // the decimal point, and a number that does not parse throws.
                int split = rest.LastIndexOf(' ');
                Slider slider = split < 0 ? null : Find(rest.Substring(0, split))?.GetComponent<Slider>();
                if (slider == null) return "no such slider: " + rest;
                slider.value = float.Parse(rest.Substring(split + 1), CultureInfo.InvariantCulture);
                break;
            case "touch":
                // the player walks into the object's trigger, if it is on
                Collider2D trigger = Find(rest)?.GetComponentInChildren<Collider2D>();
                Player player = UnityEngine.Object.FindObjectsOfType<Player>().FirstOrDefault();
                if (trigger == null || player == null) return "no such trigger: " + rest;
                // A disabled trigger sends nothing, yet the command still runs its frame and
                // returns the status.
                if (trigger.enabled) trigger.gameObject.SendMessage("OnTriggerEnter2D", player.GetComponent<Collider2D>());
                break;
            case "wait":
                // Waits the given seconds and returns at once, skipping the zero-length frame
                // below.
                Scenes.Wait(float.Parse(rest, CultureInfo.InvariantCulture));
                return Status();
            case "show":
                // The true argument includes inactive objects, so the options screen is found
                // while its menu is closed.
                Options_UI options = UnityEngine.Object.FindObjectsOfType<Options_UI>(true).FirstOrDefault();
                if (options == null) return "no options screen";
                // Lists each private instance TextMeshProUGUI field of Options_UI as "fieldName:
                // text", one per line.
                return string.Join("\n", typeof(Options_UI).GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                    .Where(f => f.FieldType == typeof(TextMeshProUGUI)).Select(f => f.Name + ": " + ((TextMeshProUGUI)f.GetValue(options)).text));
            default:
                return "unknown command: " + words[0];
        }
        // The frame after the command, so scripts read the new input or value before Status
        // reports.
        Scenes.Wait(0);
        return Status();
    }

    public static string Status()
    {
        string status = "scene: " + SceneManager.GetActiveScene().name;
        Player player = UnityEngine.Object.FindObjectsOfType<Player>().FirstOrDefault();
        if (player != null)
            status += $" | state: {player.stateMachine.currentState?.stateName ?? "none"} | position: {(Vector2)player.transform.position} | velocity: {player.rb.velocity}";
        if (UI.instance != null)
        {
            // The name of the first active object among the UI's first five children, or "none"
            // when all are inactive.
            string menu = Enumerable.Range(0, 5).Select(i => UI.instance.transform.GetChild(i).gameObject).FirstOrDefault(m => m.activeSelf)?.name;
            status += $" | menu: {menu ?? "none"} | paused: {UI.instance.isGamePaused}";
        }
        status += " | playing: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<AudioSource>().Where(s => s.isPlaying).Select(s => s.name));
        if (Inventory.instance != null)
            status += " | inventory: " + string.Join(", ", Inventory.instance.GetCurrentEquipmentList().Concat(Inventory.instance.GetEquipemntList())
                .Concat(Inventory.instance.GetMaterialList()).Select(i => i.data.itemName));
        MainMenuBackground background = UnityEngine.Object.FindObjectsOfType<MainMenuBackground>().FirstOrDefault();
        if (background != null) status += $" | background x: {background.transform.position.x:0.00}";
        return status;
    }

    /// <summary>
    /// Gives the first Transform whose name matches exactly, or null; with duplicate names the
    /// first one found wins.
    /// </summary>
    private static GameObject Find(string _name) =>
        UnityEngine.Object.FindObjectsOfType<Transform>().FirstOrDefault(t => t.name == _name)?.gameObject;
}
