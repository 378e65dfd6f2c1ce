/// <summary>
/// The next-level button; its mediator reads the LevelOrientationButton on the same object.
/// </summary>
public class NextLevelButtonView : LevelOrientationButton
{
}
