/// <summary>
/// The moods a room can request; they pick the music and, for Creepy, turn on the creepy scenery.
/// </summary>
public enum MusicFeeling
{
    Happy = 0,
    Creepy = 1,
    Sad = 2,
    Battle = 3,
}
