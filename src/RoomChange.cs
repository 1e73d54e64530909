/*
 * A doorway cell that switches rooms when the player steps onto it while a different room is
 * current. Change sets the camera bounds and zoom, makes roomIndex the current room and plays a
 * sound. If the target room's clues are not all found, it also forces the old time. Update runs in
 * edit mode, so calculatePos can be used from the inspector.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RoomChange : MonoBehaviour
{
    /// <summary>
    /// Passed straight to the camera's orthographic size on entering.
    /// </summary>
    public int zoom = 3;
    public int worldX;
    public int worldY;
    public bool isHighlight;

    public Vector3 min;
    public Vector3 max;
    public bool calculatePos;
    /// <summary>
    /// Indexes both Rooms.rooms and CameraFollow's mins/maxs, so those arrays must line up.
    /// </summary>
    public int roomIndex;
    public AudioSource changeSound;

    public void Start()
    {
        Global.Instance.playerMovement.PlayerHasMoved += ActOnPlayerMoved;
    }

    public void Update()
    {
        if (calculatePos)
        {
            // A one-shot flag that copies the rounded local position into the trigger cell, then
            // clears itself.
            calculatePos = false;
            worldX = Mathf.RoundToInt(transform.localPosition.x);
            worldY = Mathf.RoundToInt(transform.localPosition.y);
        }
    }

    private void ActOnPlayerMoved(int x, int y)
    {
        // Ignored while already in the target room, so walking back over the doorway does nothing.
        if (Global.Instance.rooms.room == roomIndex)
        {
            return;
        }

        bool wasHighlight = isHighlight;
        if (x == worldX && y == worldY)
        {
            isHighlight = true;
            // Change clears isHighlight at once, so every later entry can trigger again.
            if (!wasHighlight)
            {
                Change();
            }
        }
    }

    public void Change()
    {
        Global.Instance.cameraFollow.SetBounds(roomIndex);
        Global.Instance.rooms.ChangeRoom(roomIndex);
        isHighlight = false;
        Global.Instance.cameraFollow.SetZoom(zoom);

        // An unfinished room is always entered in the old time; a finished room keeps whatever
        // time is active.
        if (Global.Instance.rooms.rooms[roomIndex].cluesGot != Global.Instance.rooms.rooms[roomIndex].clueCount)
        {
            if (Global.Instance.timeSwitch.shifted != TimeShift.old)
            {
                // ChangeTime animates with a delay, so shifted still reads the previous value
                // until the swap finishes.
                Global.Instance.timeSwitch.ChangeTime(TimeShift.old);
            }
        }
        changeSound.Play();
    }
}
