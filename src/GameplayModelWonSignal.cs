using strange.extensions.signal.impl;

/// <summary>
/// Dispatched by the gameplay model the moment the last move wins the level.
/// </summary>
public class GameplayModelWonSignal : Signal
{
}
