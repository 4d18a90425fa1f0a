using UnityEngine;
using UnityEngine.UI;

public class PointsController : MonoBehaviour
{
    public Text pointsText;
    private int playerPoints;
    private int enemyPoints;
    private int leftStones;

    /// <summary>
    /// Points scored in the player's nest go to the player, all others to the enemies.
    /// </summary>
    public void AddPoints(Target target, int points)
    {
        if (target.isPlayerNest)
        {
            playerPoints += points;
        }
        else
        {
            enemyPoints += points;
        }
    }

    public void SetLeftStones(int stones)
    {
        leftStones = stones;
    }

    public void UpdateGUI()
    {
        pointsText.text = "Player: " + playerPoints + "\nEnemies: " + enemyPoints + "\nStones left: " + leftStones;
    }
}
