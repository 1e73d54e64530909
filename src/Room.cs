/*
 * Holds one room's clue progress, grid bounds, exits and mood. AddClue counts a clue and updates
 * the label, which shows "got/count" and then "done". CheckComplete marks the room complete and
 * shows the completion object and the Q hint once the counts are equal. While the room is on
 * screen its label is yellow, and if it is also complete, releasing Q swaps the time.
 * SetEnabled(true) applies the room's mood.
 */
using UnityEngine;

public class Room : MonoBehaviour
{
    public int clueCount;
    public int cluesGot;
    public bool complete;
    public bool onscreen;

    public MusicFeeling feeling;

    /// <summary>
    /// Grid-cell bounds: PlayerMovement refuses steps across these rows and columns except from a
    /// cell listed in exits.
    /// </summary>
    public Vector2 minPos;
    public Vector2 maxPos;
    public Vector2[] exits;

    public TextMesh outOfText;

    public GameObject completedObject;
    public void Start()
    {
        // A room whose counts already match, including 0 of 0, is complete from the start; the
        // label is then set to "got/count", not "done".
        CheckComplete();
        outOfText.text = cluesGot + "/" + clueCount;
    }

    public void Update()
    {
        if (complete && onscreen)
        {
            // Swapping is only possible in a complete room that is the current one.
            if (Input.GetKeyUp(KeyCode.Q))
            {
                Global.Instance.timeSwitch.Swap();
            }
        }
        if (onscreen)
        {
            outOfText.color = Color.yellow;
        }
        else
        {
            outOfText.color = Color.white;
        }
    }

    public void AddClue()
    {
        cluesGot += 1;
        outOfText.text = cluesGot + "/" + clueCount;
        // The label uses >= while completion uses ==, so a count past clueCount still reads "done"
        // without re-running the completion steps.
        if (cluesGot >= clueCount)
        {
            outOfText.text = "done";
        }
        CheckComplete();
    }

    protected void CheckComplete()
    {
        if (cluesGot == clueCount)
        {
            completedObject.SetActive(true);
            complete = true;
            Global.Instance.helperPopup.ShowQ();
        }
    }

    /// <summary>
    /// Only enabling applies the mood; disabling just marks the room off screen.
    /// </summary>
    public void SetEnabled(bool isenabled)
    {
        onscreen = isenabled;
        if (isenabled)
        {
            Global.Instance.feeling.SetFeeling(feeling);
        }
    }
}
