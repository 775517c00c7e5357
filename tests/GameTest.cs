using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Starts the game as the example does, from an empty save with nothing bought, and lets the menu's
/// loading screen pass. Log lines are kept in Log.
/// </summary>
public abstract class GameTest
{
    readonly StringWriter log = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(log);
        PlayerPrefs.DeleteAll();
        GSSInAppPurchases.Bought.Clear();
        Scenes.Register();
        SceneManager.LoadScene(1);
        PlayerLoop.Run(6);
    }

    protected string Log => log.ToString();
    protected void ClearLog() => log.GetStringBuilder().Clear();
    protected static void Do(params string[] commands) => Array.ForEach(commands, Program.Command);
    protected static GameObject Find(string name) => GameObject.Find(name);
    protected static bool Active(string name) => GameObject.Find(name) != null;
    protected static int Scene => SceneManager.GetActiveScene().buildIndex;
    protected static Menus_Script_Handler Menu => Find("MenuHandler").GetComponent<Menus_Script_Handler>();
    protected static AudioSource Music => SoundManager_Script._instance.musicSource;

    /// <summary>Plays a level from the menu's level selection and lets its 2 s loading screen pass.</summary>
    protected static void Play(int level) => Do("MenuHandler playButton", "MenuHandler PlayLevel " + level, "wait 2.1");
}
