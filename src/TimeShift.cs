/// <summary>
/// The two times; their numeric values index the time-dependent arrays, with old at 0 and current
/// at 1.
/// </summary>
public enum TimeShift
{
    current = 1,
    old = 0,
}
