/// <summary>
/// Marks the hex grid (typeof(DirectionHex)); values in clockwise order.
/// </summary>
public enum DirectionHex
{
    N,
    NE,
    SE,
    S,
    SW,
    NW
}
