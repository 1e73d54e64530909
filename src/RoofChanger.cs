/*
 * Shows or hides a set of roof objects when the player steps onto one grid cell. Each visit to the
 * cell applies ShouldShow to every roof object. Change clears isHighlight straight away, so every
 * later visit applies it again. Update runs in edit mode, so calculatePos can be used from the
 * inspector there.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RoofChanger : MonoBehaviour
{
    public int worldX;
    public int worldY;
    public bool isHighlight;

    public Vector3 min;
    public Vector3 max;
    public bool calculatePos;

    public GameObject[] roof;

    /// <summary>
    /// Active state given to every roof object when the cell is entered.
    /// </summary>
    public bool ShouldShow;

    public void Start()
    {
        // Requires Global and its playerMovement to exist when this starts.
        Global.Instance.playerMovement.PlayerHasMoved += ActOnPlayerMoved;
    }

    public void Update()
    {
        // A one-shot flag that copies the rounded local position into the trigger cell, then
        // clears itself.
        if (calculatePos)
        {
            calculatePos = false;
            worldX = Mathf.RoundToInt(transform.localPosition.x);
            worldY = Mathf.RoundToInt(transform.localPosition.y);
        }
    }

    /// <summary>
    /// Steps onto other cells do nothing; stepping off this cell does not reverse the change.
    /// </summary>
    private void ActOnPlayerMoved(int x, int y)
    {
        bool wasHighlight = isHighlight;
        if (x == worldX && y == worldY)
        {
            isHighlight = true;
            if (!wasHighlight)
            {
                Change();
            }
        }
    }

    public void Change()
    {
        foreach (GameObject go in roof)
        {
            go.SetActive(ShouldShow);
        }

        // Clearing this lets the next visit trigger Change again.
        isHighlight = false;
    }
}
