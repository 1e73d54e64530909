/*
 * Walks the player to the signs and checks the sign window, the dialogue pager, the per-room clue
 * count, the text of a sign with no text, a sign that needs the old period, and the H toggle for
 * labels. Icons reads each clue icon's animator state in row order, so a whole row can be compared
 * at once.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SignTests : LevelTest
{
    [Fact]
    public void ASignOpensWithItsTextAndClosesWhenToggledOrLeft()
    {
        WindowSign window = Sign("Welcome").windowSign;
        Level.Type("D E");
        Assert.True(window.signObject.activeSelf);
        Assert.Equal("Welcome to the village.\nRead every sign.", window.signText.text);
        Assert.Equal("E", G.playerMovement.interactKeyTextMesh.text);
        Assert.True(G.playerMovement.interactKey.activeSelf);
        Level.Type("E");
        Assert.False(window.signObject.activeSelf);

        // E reopens the window, and stepping off with S closes it and hides the interact key.
        Level.Type("E S");
        Assert.False(window.signObject.activeSelf);
        Assert.False(G.playerMovement.interactKey.activeSelf);
    }

    [Fact]
    public void TheDialoguePagesWithWrappingAndReopensOnTheLineLastShown()
    {
        InteractSign elder = Sign("Elder");
        TextMesh text = elder.windowSign.dialogueText;
        string[] lines = elder.dialogues;
        Level.Type("W D D D E");
        Assert.Equal(lines[0], text.text);
        // D pages forward and wraps from the last line back to lines[0].
        foreach (int line in new[] { 1, 2, 0 })
        {
            Level.Type("D");
            Assert.Equal(lines[line], text.text);
        }
        // A pages back from lines[0] to lines[2] instead of moving the player, who stays at x 4.
        Level.Type("A");
        Assert.Equal(lines[2], text.text);
        Assert.Equal(4, G.playerMovement.WorldX);

        // Six presses leave the dialogue open again, resuming on lines[2], the last line shown.
        Level.Type("E E E E E E");
        Assert.True(elder.windowSign.dialogueObject.activeSelf);
        Assert.Equal(lines[2], text.text);
        Level.Type("D");
        Assert.Equal(lines[0], text.text);
    }

    [Fact]
    public void EachSignCountsOnceTowardTheRoomUntilItIsDone()
    {
        Room room = G.rooms.rooms[0];
        // Repeated reads of the welcome sign count once, giving 1/4 and one collected icon.
        Level.Type("D E E E E");
        Assert.Equal("1/4", room.outOfText.text);
        Assert.Equal(new[] { "Collected", "Idle", "Idle", "Idle" }, Icons());
        Level.Type("D D D A W E E A E E");
        Assert.Equal("3/4", room.outOfText.text);
        Assert.Equal(new[] { "Collected", "Collected", "Collected", "Idle" }, Icons());
        Assert.False(G.clues.soundEffect.isPlaying);
        Assert.False(G.clues.pressQ.activeSelf);

        // The fourth sign marks the room done: every icon turns All, and the sound and the Q
        // prompts appear.
        Level.Type("W E");
        Assert.Equal("done", room.outOfText.text);
        Assert.All(Icons(), state => Assert.Equal("All", state));
        Assert.True(G.clues.soundEffect.isPlaying);
        Assert.True(G.clues.pressQ.activeSelf);
        Assert.True(room.completedObject.activeSelf);
        Assert.True(G.helperPopup.showQ.activeSelf);
    }

    [Fact]
    public void AnUnwrittenSignNamesItsTileAndAnOldPeriodSignOnlyOpensInTheOldPeriod()
    {
        WindowSign window = Sign("Blank").windowSign;
        Level.Type("W D D E");
        Assert.Equal("Missing sign text at\n3/2", window.signText.text);

        // On (3,3) the old-period sign offers no interact key while the period is current.
        Level.Type("E W E");
        Assert.False(G.playerMovement.interactKey.activeSelf);
        Assert.False(window.signObject.activeSelf);

        // The detour steps into room 1 at (5,1), which turns the period old, then back to (3,3),
        // where the same window now shows OldSign's text.
        Level.Type("S D S D A W A W E");
        Assert.True(G.playerMovement.interactKey.activeSelf);
        Assert.True(window.signObject.activeSelf);
        Assert.Equal(Sign("OldSign").signText, window.signText.text);
    }

    [Fact]
    public void HHidesAndShowsEverySignLabel()
    {
        GameObject[] signs = GameObject.FindGameObjectsWithTag("Sign");
        Level.Type("H");
        Assert.All(signs, sign => Assert.False(sign.transform.GetChild(0).gameObject.activeSelf));
        Level.Type("H");
        Assert.All(signs, sign => Assert.True(sign.transform.GetChild(0).gameObject.activeSelf));
    }

    private static string[] Icons()
    {
        return Children(G.clues.transform).Select(icon => icon.GetComponent<Animator>().state).ToArray();
    }
}
