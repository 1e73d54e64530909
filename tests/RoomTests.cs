/*
 * Walks the player between room 0 and room 1 and checks what a room change drives: camera bounds
 * and size, the clue row, room labels, music, creepy objects, the roof, and the swap between the
 * old and current periods. CompleteRoom0 reads all four room-0 signs, after which Q works in room
 * 0.
 */
using UnityEngine;
using Xunit;

public class RoomTests : LevelTest
{
    /// <summary>
    /// Room 0's mood may play either track, so the tests accept both.
    /// </summary>
    private static readonly string[] HappyTracks = { "Meadow", "Sunny" };

    [Fact]
    public void TheDoorwayMovesTheRoomCameraCluesAndLabels()
    {
        Camera cam = G.cameraFollow.cam;
        // D reaches (2,1), E E reads the welcome sign and clears the crate, then D D D steps past
        // (4,1) into room 1 at (5,1).
        Level.Type("D E E D D D");
        Assert.Equal(1, G.rooms.room);
        Assert.Equal((new Vector3(6.5f, 1.5f, 0f), new Vector3(7.5f, 1.5f, 0f)), (G.cameraFollow.boundsMin, G.cameraFollow.boundsMax));
        Assert.Equal(4f, cam.orthographicSize);
        Assert.Single(Children(G.clues.transform));
        Assert.Equal(Color.yellow, G.rooms.rooms[1].outOfText.color);
        Assert.Equal(Color.white, G.rooms.rooms[0].outOfText.color);
        Assert.True(Object.FindObjectOfType<RoomChange>().changeSound.isPlaying);

        // Back in room 0 the clue row shows four icons again, the first collected from the welcome
        // sign.
        Level.Type("A");
        Assert.Equal(0, G.rooms.room);
        Assert.Equal(3f, cam.orthographicSize);
        Assert.Equal(4, Children(G.clues.transform).Count);
        Assert.Equal("Collected", G.clues.transform.GetChild(0).GetComponent<Animator>().state);
        Assert.Equal(Color.yellow, G.rooms.rooms[0].outOfText.color);
    }

    [Fact]
    public void QInACompleteRoomSwapsThePeriodAfterTheDelay()
    {
        TimeSwitch timeSwitch = G.timeSwitch;
        // The route ends on (3,3), where D is refused until the period changes.
        Level.Type(CompleteRoom0 + " D");
        Assert.Equal(3, G.playerMovement.WorldX);

        // The period still shows old one frame after Q and turns current only after the delay.
        Input.Press(KeyCode.Q);
        Engine.Frame();
        Input.Release(KeyCode.Q);
        Engine.Frame();
        Assert.Equal(TimeShift.old, timeSwitch.shifted);
        Frames(30);
        Assert.Equal(TimeShift.current, timeSwitch.shifted);
        Assert.Equal((false, true), (timeSwitch.times[0].activeSelf, timeSwitch.times[1].activeSelf));
        Assert.Equal((false, true), (timeSwitch.character[0].activeSelf, timeSwitch.character[1].activeSelf));
        Assert.True(timeSwitch.oldDaysOnly[0].activeSelf);
        Level.Type("D");
        Assert.Equal(4, G.playerMovement.WorldX);
    }

    [Fact]
    public void QNeedsACompleteRoomAndOnlyUnfinishedRoomsSendThePlayerToTheOldPeriod()
    {
        Level.Type("Q");
        Assert.Equal(TimeShift.current, G.timeSwitch.shifted);

        // Stepping into unfinished room 1 changes the room at once, but the period stays current
        // until the delay ends and then turns old.
        Level.Type(CompleteRoom0 + " Q S S D");
        Input.Press(KeyCode.D);
        Engine.Frame();
        Input.Release(KeyCode.D);
        Engine.Frame();
        Assert.Equal((1, TimeShift.current), (G.rooms.room, G.timeSwitch.shifted));
        Frames(30);
        Assert.Equal(TimeShift.old, G.timeSwitch.shifted);

        // Walking back into the complete room 0 ends in the current period.
        Level.Type("D D W W E E Q S S A A A");
        Assert.Equal((0, TimeShift.current), (G.rooms.room, G.timeSwitch.shifted));
    }

    [Fact]
    public void EachRoomsMoodPicksTheMusicAndTheCreepyObjects()
    {
        AudioSource music = G.music.GetComponent<AudioSource>();
        GameObject crow = G.feeling.creepyObjects[0];
        Assert.Contains(music.clip.name, HappyTracks);
        Assert.True(music.isPlaying);
        Level.Type("D E E D D D");
        Assert.Equal("Fog", music.clip.name);
        Assert.True(crow.activeSelf);
        Level.Type("A");
        Assert.Contains(music.clip.name, HappyTracks);
        Assert.False(crow.activeSelf);
    }

    [Fact]
    public void TheSameMoodKeepsTheTrackGoing()
    {
        AudioSource music = G.music.GetComponent<AudioSource>();
        // Changing into the room already shown leaves the stopped track stopped, so the same mood
        // does not restart playback.
        music.Stop();
        G.rooms.ChangeRoom(0);
        Assert.False(music.isPlaying);
    }

    [Fact]
    public void TheRoofHidesInsideTheHouseAndShowsOutside()
    {
        GameObject roof = Object.FindObjectOfType<RoofChanger>().roof[0];
        Level.Type("D E E D D D D D W");
        Assert.False(roof.activeSelf);
        Level.Type("S");
        Assert.True(roof.activeSelf);
    }
}
