using BI.Strange;

/// <summary>
/// Root of the Gameplay scene that starts GameplayContext; the scene's views sit below it.
/// </summary>
public class GameplayContextView : BIContextView<GameplayContext>
{
}
