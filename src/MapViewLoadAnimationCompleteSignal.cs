using strange.extensions.signal.impl;

/// <summary>
/// Dispatched when the level start circle has finished.
/// </summary>
public class MapViewLoadAnimationCompleteSignal : Signal
{
}
