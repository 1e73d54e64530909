/*
 * Checks the keys and click that act on the whole screen, sprite sorting, the camera's blit
 * through the transition material, and the inspector flags that recompute positions and rebuild
 * the clue row on the next frame.
 */
using UnityEngine;
using Xunit;

public class ScreenTests : LevelTest
{
    [Fact]
    public void MMutesTheMusicAndRestoresItsVolume()
    {
        AudioSource music = G.music.GetComponent<AudioSource>();
        Level.Type("M");
        // M sets the volume to 0 and a second M brings it back to 1.
        Assert.Equal(0f, music.volume);
        Level.Type("M");
        Assert.Equal(1f, music.volume);
    }

    [Fact]
    public void ClickOpensAndClosesTheMenu()
    {
        GameObject menu = Object.FindObjectOfType<ToggleMenu>().menu;
        Level.Type("Click");
        Assert.True(menu.activeSelf);
        Level.Type("Click");
        Assert.False(menu.activeSelf);
    }

    [Fact]
    public void QHidesTheHelperHintWhichShowsOnlyOnce()
    {
        // Once Q has hidden the hint, a second ShowQ leaves it hidden.
        G.helperPopup.ShowQ();
        Level.Type("Q");
        Assert.False(G.helperPopup.showQ.activeSelf);
        G.helperPopup.ShowQ();
        Assert.False(G.helperPopup.showQ.activeSelf);
    }

    [Fact]
    public void LayerOrderSortsItsSpriteAndTheCameraImageGoesThroughTheTransition()
    {
        Assert.Equal(2, Object.FindObjectOfType<LayerOrder>().GetComponent<Renderer>().sortingOrder);
        Camera cam = G.cameraFollow.cam;
        SimpleBlit blit = cam.GetComponent<SimpleBlit>();
        Assert.Same(blit.TransitionMaterial, cam.targetTexture.material);
        Assert.NotNull(cam.targetTexture.source);
        // With the material cleared, the camera image keeps its source but has no material.
        blit.TransitionMaterial = null;
        Engine.Frame();
        Assert.NotNull(cam.targetTexture.source);
        Assert.Null(cam.targetTexture.material);
    }

    [Fact]
    public void TickingTheInspectorHelpersCopiesPositionsAndRebuildsTheClueRow()
    {
        InteractSign sign = Sign("Welcome");
        RoomChange door = Object.FindObjectOfType<RoomChange>();
        RoofChanger roof = Object.FindObjectOfType<RoofChanger>();
        // (5.4, 2.6) rounds to tile (5,3) for each object whose calculatePos flag is set, and
        // clueCount 2 with addClues rebuilds the row with two icons.
        sign.transform.localPosition = door.transform.localPosition = roof.transform.localPosition = new Vector3(5.4f, 2.6f, 0f);
        sign.calculatePos = door.calculatePos = roof.calculatePos = true;
        G.clues.clueCount = 2;
        G.clues.addClues = true;
        Engine.Frame();
        Assert.Equal((5, 3), (sign.worldX, sign.worldY));
        Assert.Equal((5, 3), (door.worldX, door.worldY));
        Assert.Equal((5, 3), (roof.worldX, roof.worldY));
        Assert.Equal(2, Children(G.clues.transform).Count);
    }
}
