/*
 * Drives the game from the console: it queues the menu scene, runs a zero-length pass so that load
 * happens, then reads commands until input ends. Command finds objects by name and acts on them
 * through key presses, EventTrigger pointer events or reflection. It then advances the game one
 * frame of a sixtieth of a second; wait and show return before that frame.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part: registers the two scenes, loads the menu, then feeds typed commands to the game.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene(1);
        PlayerLoop.Run(0);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Reflection's Invoke wraps an exception thrown by the called method in
            // TargetInvocationException, so the inner one is printed when present; the loop then
            // goes on.
            try { Command(line); }
            catch (Exception e) { Console.WriteLine("? " + (e.InnerException ?? e).Message); }
        }
    }

    /// <summary>wait S | key K | down OBJECT | up OBJECT | show | OBJECT METHOD [ARG]</summary>
    public static void Command(string line)
    {
        // At most three parts, so the last keeps its spaces: "Score SetText game over" gives the
        // argument "game over".
        string[] words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        switch (words[0])
        {
            case "wait":
                // Invariant culture, so "0.5" means half a second in every locale.
                PlayerLoop.Run(double.Parse(words[1], CultureInfo.InvariantCulture));
                return;
            case "show":
                foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects()) Show(root.transform, "");
                return;
            case "key":
                Input.Press(Enum.Parse<KeyCode>(words[1]));
                break;
            case "down":
                Active(words[1]).GetComponent<EventTrigger>().OnPointerDown(new PointerEventData());
                break;
            case "up":
                Active(words[1]).GetComponent<EventTrigger>().OnPointerUp(new PointerEventData());
                break;
            default:
                Click(Active(words[0]), words[1], words.Length > 2 ? words[2] : null);
                break;
        }
        // The effect of the command is processed in this frame, and a key pressed by Press is down
        // during it.
        PlayerLoop.Run(1 / 60.0);
    }

    /// <summary>
    /// Only objects active in the hierarchy are found, so an object inside a hidden dialog cannot
    /// be addressed.
    /// </summary>
    static GameObject Active(string name) => GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);

    /// <summary>What a UI button's click does: the public method on the object's component that has it.</summary>
    static void Click(GameObject target, string method, string arg)
    {
        int count = arg == null ? 0 : 1;
        foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>())
        {
            // The first component in component order with a public method of that name and
            // argument count wins; overloads are told apart only by that count.
            MethodInfo m = script.GetType().GetMethods().FirstOrDefault(m => m.Name == method && m.GetParameters().Length == count);
            if (m == null) continue;
            // The text argument is converted to the parameter's type, so "3" becomes the int 3 for
            // an int parameter.
            object[] args = count == 0 ? null : new[] { Convert.ChangeType(arg, m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
            m.Invoke(script, args);
            return;
        }
        throw new ArgumentException(target.name + " has no " + method);
    }

    static void Show(Transform t, string indent)
    {
        GameObject g = t.gameObject;
        if (!g.activeInHierarchy) return;
        string line = indent + g.name;
        if (g.GetComponent<Text>() is Text text) line += " text=\"" + text.text + "\"";
        // Fill shows at most three decimals: 0.33333 prints as 0.333.
        if (g.GetComponent<Image>() is Image image) line += " sprite=" + image.sprite?.name + " fill=" + image.fillAmount.ToString("0.###", CultureInfo.InvariantCulture);
        if (g.GetComponent<Slider>() is Slider slider) line += " value=" + slider.value.ToString(CultureInfo.InvariantCulture);
        foreach (AudioSource source in g.GetComponents<AudioSource>().Where(s => s.isPlaying)) line += " playing=" + source.clip?.name;
        if (g.GetComponent<Rigidbody>() != null) line += " at " + t.position;
        Console.WriteLine(line);
        for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), indent + "  ");
    }
}
