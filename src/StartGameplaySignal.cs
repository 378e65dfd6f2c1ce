using strange.extensions.signal.impl;

/// <summary>
/// Dispatched when a level starts: the map view is rebuilt and the UI resets.
/// </summary>
public class StartGameplaySignal : Signal
{
}
