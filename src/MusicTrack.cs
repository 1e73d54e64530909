/*
 * An inspector-editable pairing of an audio clip with the mood it belongs to, exposed read-only
 * through the two getters.
 */
using UnityEngine;

[System.Serializable]
public class MusicTrack
{
    [SerializeField]
    protected AudioClip audioClip;
    [SerializeField]
    protected MusicFeeling feeling;

    public AudioClip GetClip()
    {
        return audioClip;
    }

    public MusicFeeling GetFeeling()
    {
        return feeling;
    }
}
