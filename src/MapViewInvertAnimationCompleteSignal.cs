using strange.extensions.signal.impl;

/// <summary>
/// Dispatched when all win circles have finished.
/// </summary>
public class MapViewInvertAnimationCompleteSignal : Signal
{
}
