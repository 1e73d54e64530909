/*
 * Base for interactables tied to one grid cell. It listens to the player's step events, highlights
 * when the player steps onto the cell and unhighlights when the player steps off. Unhighlighting
 * hides the key prompt and calls HideInteract. While highlighted, releasing interactKey calls
 * Interact. By default Interact reports one clue to the current room, only the first time.
 * Subclasses override Highlight, Interact and HideInteract.
 */
using UnityEngine;

public class TriggerInteract : MonoBehaviour
{
    public KeyCode interactKey = KeyCode.E;
    public int worldX;
    public int worldY;
    public bool isHighlight;
    public bool isClue;
    /// <summary>
    /// Once set, later interactions no longer report a clue.
    /// </summary>
    public bool hasUsed = false;

    public virtual void Start()
    {
        // Requires Global and its playerMovement to exist when this starts.
        Global.Instance.playerMovement.PlayerHasMoved += ActOnPlayerMoved;
    }

    public virtual void Update()
    {
        if (isHighlight && Input.GetKeyUp(interactKey))
        {
            Interact();
        }
    }

    private void ActOnPlayerMoved(int x, int y)
    {
        // E.g. stepping from this cell to another: wasHighlight is true, isHighlight is cleared
        // and not set again, so the prompt is hidden and HideInteract runs.
        bool wasHighlight = isHighlight;
        if (isHighlight)
        {
            isHighlight = false;
        }
        if (x==worldX && y == worldY)
        {
            isHighlight = true;
            // Highlight runs only on entering the cell, not on repeat events while already
            // highlighted.
            if (!wasHighlight)
            {
                Highlight();
            }
        }
        if (wasHighlight && !isHighlight)
        {
            Global.Instance.playerMovement.SetInteract(false, interactKey.ToString());
            HideInteract();
        }
    }

    protected virtual void Highlight()
    {
        Global.Instance.playerMovement.SetInteract(true, interactKey.ToString());
    }

    protected virtual void Interact()
    {
        if (!hasUsed)
        {
            hasUsed = true;
            Global.Instance.rooms.GotClue();
        }
    }

    /// <summary>
    /// Empty by default; subclasses use it to close what Interact opened.
    /// </summary>
    protected virtual void HideInteract()
    {

    }


}
