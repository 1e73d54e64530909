/*
 * Plays a random track of the requested feeling through one scene-wide Music object that is found
 * lazily.
 */
using System.Collections.Generic;
using UnityEngine;

public class Music : MonoBehaviour
{
    protected static Music _instance;
    public static Music Instance
    {
        get
        {
            if (_instance == null)
            {
                // The scene is searched only while the cached field is null; after that the found
                // object is reused.
                _instance = FindObjectOfType<Music>();
            }
            return _instance;
        }
        set { }
    }

    [SerializeField] private AudioSource _audioSource;
    [SerializeField] private List<MusicTrack> _tracks;

    public void PlayMusic(MusicFeeling feeling = MusicFeeling.Happy)
    {
        int iterator = 0;
        do
        {
            // The int overload of Random.Range excludes its upper bound, so the index stays within
            // the list; draws repeat until a matching feeling comes up.
            iterator = Random.Range(0, Instance._tracks.Count);
        } while (Instance._tracks[iterator].GetFeeling() != feeling);

        _audioSource.Stop();
        _audioSource.clip = Instance._tracks[iterator].GetClip();
        _audioSource.Play();
    }
}
