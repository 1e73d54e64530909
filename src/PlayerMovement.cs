/*
 * A grid-stepping player controller. When no step is in progress and the dialogue window is
 * hidden, it reads W/S and then A/D, and checks room edges, exit cells, obstacles and the walkable
 * tilemap for the current time. If all pass, it moves moveToTarget one step, updates WorldX/WorldY
 * and raises PlayerHasMoved. The visible player then glides toward the target every frame. On
 * arrival walking ends and active animators return to Idle. Triggers, doors and roofs react to the
 * new cell through the event.
 */
using UnityEngine;
using UnityEngine.Tilemaps;
public class PlayerMovement : MonoBehaviour
{
    /// <summary>
    /// World distance of one step; each step changes WorldX or WorldY by exactly 1, so grid and
    /// world only stay aligned if this equals one tile.
    /// </summary>
    public float moveAmount;
    public float speed;
    public Transform moveToTarget;
    public Transform player;
    /// <summary>
    /// Entries 0 and 1 are read every frame, so at least two are needed; only those on active
    /// objects are driven.
    /// </summary>
    public Animator[] playerAnimator;
    /// <summary>
    /// Set when a step starts and cleared on arrival; while it is set no input is read, so steps
    /// never overlap.
    /// </summary>
    private bool isWalking;
    protected string anim = "";

    /// <summary>
    /// The destination cell, updated at the start of a step, not on arrival.
    /// </summary>
    public int WorldX;
    public int WorldY;

    public event PlayerMoved PlayerHasMoved;

    public GameObject interactKey;
    public TextMesh interactKeyTextMesh;

    /// <summary>
    /// Indexed by (int)TimeShift, so element 0 is the old map and element 1 the current one.
    /// </summary>
    public Tilemap[] walkable;
    public TextMesh posTextMesh;

    public GameObject dialogueWindow;

    /// <summary>
    /// An empty cell gives a null tile, which fails the type test and returns false.
    /// </summary>
    public bool IsTileOfType<T>(ITilemap tilemap, Vector3Int position) where T : TileBase
    {
        if (tilemap.GetTile(position) is T)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public void Update()
    {
        // H sets the first child of every Sign-tagged object to the opposite of the first sign's
        // state, so mixed states become uniform; this needs at least one tagged object.
        if (Input.GetKeyUp(KeyCode.H))
        {
            GameObject[] signs = GameObject.FindGameObjectsWithTag("Sign");
            bool show = signs[0].transform.GetChild(0).gameObject.activeSelf;
            foreach(GameObject sign in signs)
            {
                sign.transform.GetChild(0).gameObject.SetActive(!show);
            }
        }

        // Both branches give 1f, so step speed is the same in either time.
        float speedMod = Global.Instance.timeSwitch.shifted == TimeShift.old ? 1f : 1f;


        if (!isWalking)
        {
            // Standing on one of the current room's exit cells skips the room-edge checks below in
            // every direction, which is what lets the player leave a room.
            bool ignoreExits = false;

            Vector2 playerPos = new Vector2(WorldX, WorldY);

            foreach (Vector2 door in Global.Instance.rooms.rooms[Global.Instance.rooms.room].exits)
            {
                // Grid values are whole numbers, so the 0.05 tolerance amounts to an exact cell
                // match.
                if (Mathf.Abs(door.x - playerPos.x) < 0.05f && Mathf.Abs(door.y - playerPos.y) < 0.05f)
                {
                    ignoreExits = true;
                }
            }

            // No steps are taken while the dialogue window is open.
            if (!dialogueWindow.activeSelf)
            {
                if (Input.GetKey(KeyCode.W))
                {

                    bool blockedUp = false;
                    // On the room's top row an upward step is refused unless the cell is an exit;
                    // S, A and D test minPos.y, minPos.x and maxPos.x the same way.
                    if (Mathf.Abs(Global.Instance.rooms.rooms[Global.Instance.rooms.room].maxPos.y - playerPos.y) < 0.05f)
                    {
                        blockedUp = true;
                    }

                    if (!blockedUp || ignoreExits)
                    {
                        Vector3 pos = moveToTarget.position + new Vector3(0f, moveAmount, 0f);
                        // The destination tile comes from flooring the target world position, e.g.
                        // a target at (2.5, 3.5) checks tile (2, 3).
                        Vector3Int tilePos = new Vector3Int(Mathf.FloorToInt(pos.x), Mathf.FloorToInt(pos.y), 0);

                        // Obstacles are checked in grid coordinates and the tile in world
                        // position; a step needs both to pass, and only a tile named
                        // Village_Tileset_32 counts as walkable.
                        bool blocked = Global.Instance.obstacles.IsBlocked(WorldX, WorldY + 1);
                        if (blocked)
                        {
                            Debug.Log("Blocked!");
                        }
                        else if (walkable[(int)Global.Instance.timeSwitch.shifted].GetTile(tilePos).name == "Village_Tileset_32")
                        {
                            // Only the target jumps a full step; the visible player catches up at
                            // the end of Update.
                            moveToTarget.position += new Vector3(0f, moveAmount, 0f);
                            isWalking = true;
                            WorldY += 1;
                            anim = "WalkUp";
                        }
                    }
                }

                if (Input.GetKey(KeyCode.S))
                {

                    bool blockedDown = false;
                    if (Mathf.Abs(Global.Instance.rooms.rooms[Global.Instance.rooms.room].minPos.y - playerPos.y) < 0.05f)
                    {
                        blockedDown = true;
                    }

                    if (!blockedDown || ignoreExits)
                    {
                        bool blocked = Global.Instance.obstacles.IsBlocked(WorldX, WorldY - 1);
                        if (blocked)
                        {
                            Debug.Log("Blocked!");
                        }
                        else
                        {

                            Vector3 pos = moveToTarget.position + new Vector3(0f, -moveAmount, 0f);
                            Vector3Int tilePos = new Vector3Int(Mathf.FloorToInt(pos.x), Mathf.FloorToInt(pos.y), 0);

                            if (walkable[(int)Global.Instance.timeSwitch.shifted].GetTile(tilePos).name == "Village_Tileset_32")
                            {
                                moveToTarget.position += new Vector3(0f, -moveAmount, 0f);
                                isWalking = true;
                                WorldY -= 1;
                                anim = "WalkDown";
                            }
                        }
                    }
                }




                // Horizontal keys are read only if no vertical step began this frame, so vertical
                // input wins when both are held.
                if (!isWalking)
                {
                    if (Input.GetKey(KeyCode.A))
                    {

                        bool blockedLeft = false;
                        if (Mathf.Abs(Global.Instance.rooms.rooms[Global.Instance.rooms.room].minPos.x - playerPos.x) < 0.05f)
                        {
                            blockedLeft = true;
                        }

                        if (!blockedLeft || ignoreExits)
                        {
                            bool blocked = Global.Instance.obstacles.IsBlocked(WorldX - 1, WorldY);
                            if (blocked)
                            {
                                Debug.Log("Blocked!");
                            }
                            else
                            {
                                Vector3 pos = moveToTarget.position + new Vector3(-moveAmount, 0f, 0f);
                                Vector3Int tilePos = new Vector3Int(Mathf.FloorToInt(pos.x), Mathf.FloorToInt(pos.y), 0);


                                if (walkable[(int)Global.Instance.timeSwitch.shifted].GetTile(tilePos).name == "Village_Tileset_32")
                                {
                                    moveToTarget.position += new Vector3(-moveAmount, 0f, 0f);
                                    isWalking = true;
                                    WorldX -= 1;
                                    anim = "WalkLeft";
                                }
                            }
                        }
                    }

                    if (Input.GetKey(KeyCode.D))
                    {

                        bool blockedRight = false;
                        if (Mathf.Abs(Global.Instance.rooms.rooms[Global.Instance.rooms.room].maxPos.x - playerPos.x) < 0.05f)
                        {
                            blockedRight = true;
                        }

                        if (!blockedRight || ignoreExits)
                        {
                            bool blocked = Global.Instance.obstacles.IsBlocked(WorldX + 1, WorldY);
                            if (blocked)
                            {
                                Debug.Log("Blocked!");
                            }
                            else
                            {
                                Vector3 pos = moveToTarget.position + new Vector3(moveAmount, 0f, 0f);
                                Vector3Int tilePos = new Vector3Int(Mathf.FloorToInt(pos.x), Mathf.FloorToInt(pos.y), 0);


                                if (walkable[(int)Global.Instance.timeSwitch.shifted].GetTile(tilePos).name == "Village_Tileset_32")
                                {
                                    moveToTarget.position += new Vector3(moveAmount, 0f, 0f);
                                    isWalking = true;
                                    WorldX += 1;
                                    anim = "WalkRight";
                                }
                            }
                        }
                    }
                }
            }

            // Only animators whose object is active are changed. The cross-fade is skipped when
            // the walk state is already playing.
            if (isWalking)
            {
                if (playerAnimator[0].gameObject.activeSelf)
                {
                    if (!playerAnimator[0].GetCurrentAnimatorStateInfo(0).IsName(anim))
                    {
                        playerAnimator[0].CrossFade(anim, 0f);
                    }
                }
                if (playerAnimator[1].gameObject.activeSelf)
                {

                    if (!playerAnimator[1].GetCurrentAnimatorStateInfo(0).IsName(anim))
                    {
                        playerAnimator[1].CrossFade(anim, 0f);
                    }
                }

                // Fires once per step, at its start, with the destination cell, so subscribers
                // react before the player visibly arrives. The coordinate label is only refreshed
                // when there is at least one subscriber.
                if (PlayerHasMoved != null)
                {
                    PlayerHasMoved.Invoke(WorldX, WorldY);
                    posTextMesh.text = "(" + WorldX + "," + WorldY + ")";
                }
            }
        }

        // Runs every frame, walking or not, moving at speed units per second.
        player.position = Vector3.MoveTowards(player.position, moveToTarget.position, speed * Time.deltaTime * speedMod);

        // Within 0.1 the player snaps onto the target and the step ends, so held keys start the
        // next step on the following frame. E.g. at speed 4 and 60 frames a second that is about
        // 0.067 units per frame, so the snap replaces roughly the last frame of travel.
        if (Vector3.Distance(player.position, moveToTarget.position) < 0.1f)
        {
            player.position = moveToTarget.position;
            isWalking = false;
            
            if (playerAnimator[0].gameObject.activeSelf)
            {
                // The state check keeps Idle from restarting every frame while standing still.
                if (!playerAnimator[0].GetCurrentAnimatorStateInfo(0).IsName("Idle"))
                {
                    playerAnimator[0].CrossFade("Idle", 0f);
                }
            }
            if (playerAnimator[1].gameObject.activeSelf)
            {
                if (!playerAnimator[1].GetCurrentAnimatorStateInfo(0).IsName("Idle"))
                {
                    playerAnimator[1].CrossFade("Idle", 0f);
                }
            }
        }
    }

    /// <summary>
    /// When hiding, the previous key label is left in place; text is only written when showing.
    /// </summary>
    public void SetInteract(bool show, string key = "")
    {
        interactKey.SetActive(show);

        if (show)
        {
            interactKeyTextMesh.text = key;
        }
    }
}
