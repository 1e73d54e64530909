/*
 * Tracks the current room index and moves between rooms. ChangeRoom disables the current room,
 * points the clue row at the new room's counts and enables it. GotClue credits the current room
 * and lights the next icon.
 */
using UnityEngine;

public class Rooms : MonoBehaviour
{
    public Room[] rooms;
    public int room;

    public void Start()
    {
        // room already holds its inspector value here, so that room is disabled before room 0 is
        // enabled.
        ChangeRoom(0);
    }

    public void ChangeRoom(int index)
    {
        // The old room is disabled before room changes, so this also runs when index equals the
        // current room.
        rooms[room].SetEnabled(false);
        room = index;
        Global.Instance.clues.SetUp(rooms[index].clueCount, rooms[index].cluesGot);
        rooms[index].SetEnabled(true);
    }

    public void GotClue()
    {
        rooms[room].AddClue();
        Global.Instance.clues.Light(-1);
    }
}
