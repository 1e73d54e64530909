/*
 * Switches between old and current time. ChangeTime starts a coroutine that plays the shift and
 * key-press animations and waits delay seconds. It then plays a sound, swaps the active world root
 * and character by enum index, and sets every oldDaysOnly object inactive for old or active for
 * current. shifted is updated last, so it holds the previous time for the whole delay. Swap flips
 * to whichever time is not current.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TimeSwitch : MonoBehaviour
{
    public TimeShift shifted = TimeShift.current;
    public GameObject[] times;
    public GameObject[] character;
    public Animator switchAnim;
    public Animator keyAnim;
    /// <summary>
    /// Seconds between starting the animations and swapping the scenery.
    /// </summary>
    public float delay = 0.2f; 
    public AudioSource soundEffect;

    public void ChangeTime(TimeShift shift)
    {
        StartCoroutine(AnimateIt(shift));
    }

    /// <summary>
    /// Set inactive when switching to old and active when switching to current.
    /// </summary>
    public GameObject[] oldDaysOnly;

    public IEnumerator AnimateIt(TimeShift shift)
    {
        switchAnim.CrossFade("Shift", 0f);
        keyAnim.CrossFade("Pressed", 0f);

        yield return new WaitForSeconds(delay);

        soundEffect.Play();

        // Reads shifted before it is updated at the end; when shift equals shifted, the same
        // object is turned off and straight back on.
        times[(int)shifted].SetActive(false);
        times[(int)shift].SetActive(true);

        character[(int)shifted].SetActive(false);
        character[(int)shift].SetActive(true);

        if (shift == TimeShift.old)
        {
            foreach(GameObject go in oldDaysOnly)
            {
                go.SetActive(false);
            }
        }
        if (shift == TimeShift.current)
        {
            foreach (GameObject go in oldDaysOnly)
            {
                go.SetActive(true);
            }
        }

        shifted = shift;
    }

    /// <summary>
    /// Uses shifted, which only changes after the delay, so two quick presses both flip from the
    /// same starting time.
    /// </summary>
    public void Swap()
    {
        ChangeTime(shifted == TimeShift.current ? TimeShift.old : TimeShift.current);
    }
}
