/*
 * Reports a grid cell as blocked if any listed obstacle blocks it. Every obstacle is asked, and an
 * empty array means nothing is blocked.
 */
using UnityEngine;

public class Obstacles : MonoBehaviour
{
    public Obstacle[] obstacles;

    public bool IsBlocked(int x, int y)
    {
        bool isblocked = false;
        foreach(Obstacle ob in obstacles)
        {
            Debug.Log("obs");
            if (ob.IsBlocked(x, y))
            {
                isblocked = true;
            }
        }

        return isblocked;
    }
}
