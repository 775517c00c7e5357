/// <summary>
/// Saved-progress keys shared by the menu and gameplay scripts, and the game-over flag.
/// </summary>
public static class GameConstant
{
    public const string selectedlevel = "Selected_level";
    public const string unlocklevel = "unlockLevel";
    public static bool gameOver;
}
