/*
 * Applies a room's mood. Every creepy object is active exactly when the mood is Creepy. The music
 * is only asked to change when the mood differs from the last one set, so entering rooms with the
 * same mood does not restart the track.
 */
using UnityEngine;

public class Feeling : MonoBehaviour
{
    public GameObject[] creepyObjects;

    public MusicFeeling currentFeeling;
    public void SetFeeling(MusicFeeling feeling)
    {
        if (feeling == MusicFeeling.Creepy)
        {
            foreach(GameObject go in creepyObjects)
            {
                go.SetActive(true);
            }
        }
        else
        {
            foreach (GameObject go in creepyObjects)
            {
                go.SetActive(false);
            }
        }

        // currentFeeling is updated after this comparison, so the check always sees the previous
        // mood.
        if (feeling != currentFeeling)
        {
            Global.Instance.music.PlayMusic(feeling);
        }
        currentFeeling = feeling;
    }
}
