/*
 * A scene-wide access point that holds references to the game's managers, which other components
 * reach through Instance.
 */
using UnityEngine;

public class Global : MonoBehaviour
{
    protected static Global _instance;
    public static Global Instance
    {
        get
        {
            // The first access searches the scene and caches the result; if no Global exists,
            // later accesses search again.
            if (_instance == null)
            {
                _instance = FindObjectOfType<Global>();
            }
            return _instance;
        }
        // Assignments are discarded, so Instance can only be found, not replaced.
        set
        {
            
        }
    }

    public PlayerMovement playerMovement;
    public CameraFollow cameraFollow;
    public Clues clues;
    public Rooms rooms;
    public TimeSwitch timeSwitch;
    public Music music;
    public Feeling feeling;
    public HelperPopup helperPopup;
    public Obstacles obstacles;
}
