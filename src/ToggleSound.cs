/*
 * Lets one key mute an audio source and restore it. The starting volume is recorded as normal in
 * Start. Each press sets the volume to 0 if it is near normal, otherwise back to normal.
 */
using UnityEngine;

public class ToggleSound : MonoBehaviour
{
    public KeyCode keyToPress;
    public AudioSource souurce;
    public float normal;
    public float current;

    void Start()
    {
        current = souurce.volume;
        normal = current;
    }

    void Update()
    {
        if (Input.GetKeyDown(keyToPress))
        {

            // Within 0.05 counts as normal, e.g. normal 0.8 and volume 0.78 mutes; if normal is
            // below 0.05, a volume of 0 also counts as normal, so the source stays silent.
            if (Mathf.Abs(souurce.volume - normal) < 0.05f)
            {
                souurce.volume = 0f;
            }
            else
            {
                souurce.volume = normal;
            }
        }
    }
}
