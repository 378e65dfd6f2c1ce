using strange.extensions.signal.impl;

/// <summary>
/// Dispatched once the winning move's animations are over and the win is recorded.
/// </summary>
public class GameplayWonCompleteSignal : Signal
{
}
