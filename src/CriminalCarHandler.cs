using UnityEngine;

/// <summary>
/// Shows or hides the criminal car's enemy indicator.
/// </summary>
public class CriminalCarHandler : MonoBehaviour
{
    public GameObject enemyIndicator;

    public void InitailizeEnemyIndicators(bool show)
    {
        enemyIndicator.SetActive(show);
    }
}
