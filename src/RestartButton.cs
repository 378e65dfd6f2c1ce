/// <summary>
/// Plays the current level again.
/// </summary>
public class RestartButton : ButtonView
{
}
