/// <summary>
/// The previous-level button; its mediator reads the LevelOrientationButton on the same object.
/// </summary>
public class PreviousLevelButtonView : LevelOrientationButton
{
}
