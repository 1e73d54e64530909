/*
 * Blocks a set of grid cells until Found is called, which both stops blocking and hides the
 * obstacle object. IsBlocked checks one cell against every entry in blocking and logs the result.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour
{
    public GameObject obstacle;
    public bool IsBlocking = true;
    /// <summary>
    /// Cell positions in the same grid coordinates that PlayerMovement passes in.
    /// </summary>
    public Vector2[] blocking;

    public void Found()
    {
        IsBlocking = false;
        obstacle.SetActive(false);
    }

    /// <summary>
    /// Returns false as soon as the obstacle is no longer blocking, whatever the cell.
    /// </summary>
    public bool IsBlocked(int x, int y)
    {
        if (!IsBlocking)
        {
            return false;
        }

        Vector2 pos = new Vector2(x, y);
        bool isBlocked = false;
        foreach(Vector2 block in blocking)
        {
            if (obstacle.name == "Fence")
            {
                Debug.Log("DIST: " + Vector2.Distance(pos, block));
            }
            // A 0.5 radius around each entry, e.g. cell (3, 4) against entry (3.2, 4) gives 0.2
            // and blocks; with whole-number entries this is an exact match.
            if (Vector2.Distance(pos, block) < 0.5f)
            {
                isBlocked = true;
            }
        }

        Debug.Log(obstacle.name + isBlocked);

        return isBlocked;

    }
}
