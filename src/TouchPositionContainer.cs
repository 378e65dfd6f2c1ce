using UnityEngine;

/// <summary>
/// Last touch point in world space; the start circle of the next level grows from it.
/// </summary>
public class TouchPositionContainer
{
    public Vector2 lastTouchPosition { get; set; }
}
