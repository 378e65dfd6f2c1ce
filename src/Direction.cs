/// <summary>
/// Marks the square grid (typeof(Direction)); values in clockwise order.
/// </summary>
public enum Direction
{
    Up,
    Right,
    Down,
    Left
}
