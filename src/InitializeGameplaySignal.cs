using strange.extensions.signal.impl;

/// <summary>
/// Carries the new map and whether the GameplayUI scene is loaded with it.
/// </summary>
public class InitializeGameplaySignal : Signal<MapModel, bool>
{
}
