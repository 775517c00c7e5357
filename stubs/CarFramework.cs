// Stand-in for the car and race framework the game is built on (not rebuilt): the player's car, its
// handler and the race handler, with only the members the game's scripts use.
using UnityEngine;
using UnityEngine.UI;

public class RCC_SceneManager : MonoBehaviour
{
    public static RCC_SceneManager Instance;
    public RCC_CarControllerV3 activePlayerVehicle;

    void Awake() => Instance = this;
}

public class RCC_CarControllerV3 : MonoBehaviour
{
    public bool canControl = true, engineRunning = true;
}

public class HR_PlayerHandler : MonoBehaviour
{
    public GameObject _playerGun;
    public bool gameOver;
    public RCC_CarControllerV3 carController;

    /// <summary>Ends the run: the car stops and the level-failed dialog opens.</summary>
    public void OnGameOver(int reason)
    {
        gameOver = true;
        carController.canControl = false;
        carController.engineRunning = false;
        Gameplay_Script_Handler.gsh.level_fail_dailoug();
    }
}

public class HR_GamePlayHandler : MonoBehaviour
{
    public static HR_GamePlayHandler Instance;
    public GameObject helicopeter;
    /// <summary>Criminal cars to destroy per level (index level - 1), and their starting counts.</summary>
    public int[] levelBaseTaskCount, levelBaseTaskCountBackup;
    public Text enemyCounter;

    void Awake() => Instance = this;

    public void OnGameComplete() => Gameplay_Script_Handler.gsh.level_complete_dailoug();

    public void EnableHelicopter() => helicopeter.SetActive(true);
}
