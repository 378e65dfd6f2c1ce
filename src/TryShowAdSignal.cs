using strange.extensions.signal.impl;

/// <summary>
/// Dispatched to run checks and eventually showing a AD.
/// </summary>
public class TryShowAdSignal : Signal<bool>
{
}
