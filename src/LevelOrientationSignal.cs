using strange.extensions.signal.impl;

/// <summary>
/// Dispatched to load the level currentGameplayInfo points at.
/// </summary>
public class LevelOrientationSignal : Signal
{
}
