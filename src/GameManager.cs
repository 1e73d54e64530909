/*
 * Starts the happy track when the scene starts, through the Music singleton.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public void Start()
    {
        Music.Instance.PlayMusic(MusicFeeling.Happy);
    }
}
