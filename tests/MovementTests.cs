/*
 * Drives the player with typed keys and single held frames, then checks tile coordinates, the
 * position label, the glide between tiles, the camera rig's follow and clamping, and which cells
 * block or let the player through. The player starts on (1,1), since W lands on (1,2).
 */
using UnityEngine;
using UnityEngine.Tilemaps;
using Xunit;

public class MovementTests : LevelTest
{
    [Fact]
    public void EachKeyMovesOneTileAndThePlayerGlidesOntoIt()
    {
        PlayerMovement movement = G.playerMovement;
        Level.Type("W");
        Assert.Equal((1, 2, "(1,2)"), (movement.WorldX, movement.WorldY, movement.posTextMesh.text));
        Level.Type("S A");
        Assert.Equal((0, 1, "(0,1)"), (movement.WorldX, movement.WorldY, movement.posTextMesh.text));

        // Holding D for one frame starts a glide: after that frame the player sits between x 0 and
        // 1, and 30 frames later it rests on (1,1) in the idle state.
        Input.Press(KeyCode.D);
        Engine.Frame();
        Input.Release(KeyCode.D);
        Assert.InRange(movement.player.position.x, 0.01f, 0.99f);
        Frames(30);
        Assert.Equal(new Vector3(1f, 1f, 0f), movement.player.position);
        Assert.Equal((1, 1, "(1,1)"), (movement.WorldX, movement.WorldY, movement.posTextMesh.text));
        Assert.Equal("Idle", movement.playerAnimator[1].state);
    }

    [Fact]
    public void TheCameraRigFollowsWithinFurthestAndInsideTheRoomBounds()
    {
        CameraFollow follow = G.cameraFollow;
        Transform rig = follow.cam.transform.parent;
        Vector3 player = G.playerMovement.player.position;
        // Wide bounds keep clamping out of play, so the next frames test only the pull to within
        // furthest of the player and the easing back from x 30.
        follow.SetBounds(new Vector3(-99f, -99f, 0f), new Vector3(99f, 99f, 0f));
        rig.position = new Vector3(30f, 1f, -10f);
        Engine.Frame();
        Assert.InRange(Vector2.Distance(new Vector2(rig.position.x, rig.position.y), new Vector2(player.x, player.y)), 0f, follow.furthest);

        float x = rig.position.x;
        Engine.Frame();
        Assert.True(rig.position.x < x);

        // The bounds from SetBounds(0) pin the rig to (2.5,1.5) and leave z at -10.
        follow.SetBounds(0);
        Engine.Frame();
        Assert.Equal(new Vector3(2.5f, 1.5f, -10f), rig.position);
    }

    [Fact]
    public void TheObstacleBlocksItsCellUntilItsSignIsRead()
    {
        // From (1,1) the second D stops at x 2 because the crate holds (3,1); reading the welcome
        // sign with E E clears it.
        Level.Type("D D");
        Assert.Equal(2, G.playerMovement.WorldX);
        Level.Type("E E D");
        Assert.Equal(3, G.playerMovement.WorldX);
        Assert.False(G.obstacles.obstacles[0].obstacle.activeSelf);
    }

    [Fact]
    public void WallsAndRoomEdgesRefuseButExitsLetThrough()
    {
        PlayerMovement movement = G.playerMovement;
        Level.Type("A A W");
        Assert.Equal((0, 1), (movement.WorldX, movement.WorldY));

        // From (0,1) the route clears the crate and reaches (4,2), where D is refused; from (4,1),
        // D passes the doorway to (5,1).
        Level.Type("D D E E D D W D");
        Assert.Equal((4, 2), (movement.WorldX, movement.WorldY));
        Level.Type("S D");
        Assert.Equal((5, 1), (movement.WorldX, movement.WorldY));
    }

    [Fact]
    public void UpOrDownWinsOverLeftOrRight()
    {
        // W and D go down in the same frame, and the result (1,2) shows the vertical key taken.
        Input.Press(KeyCode.W);
        Input.Press(KeyCode.D);
        Engine.Frame();
        Input.Release(KeyCode.W);
        Input.Release(KeyCode.D);
        Frames(30);
        Assert.Equal((1, 2), (G.playerMovement.WorldX, G.playerMovement.WorldY));
    }

    [Fact]
    public void IsTileOfTypeTellsATileFromAnEmptyCell()
    {
        Tilemap map = G.playerMovement.walkable[1];
        Assert.True(G.playerMovement.IsTileOfType<TileBase>(map, new Vector3Int(0, 0, 0)));
        Assert.False(G.playerMovement.IsTileOfType<TileBase>(map, new Vector3Int(20, 0, 0)));
    }
}
