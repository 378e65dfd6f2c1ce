using strange.extensions.signal.impl;

/// <summary>
/// Dispatched when the player starts changing level, before the level is loaded.
/// </summary>
public class LevelOrientationBeginSignal : Signal
{
}
