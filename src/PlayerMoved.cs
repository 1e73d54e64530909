/// <summary>
/// Signature of the step event, carrying the grid cell the player is stepping into.
/// </summary>
public delegate void PlayerMoved(int X, int Y);
