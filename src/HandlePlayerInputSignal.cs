using strange.extensions.signal.impl;

/// <summary>
/// Dispatched when playet selects tile
/// </summary>
public class HandlePlayerInputSignal : Signal<int>
{
}
