using strange.extensions.signal.impl;

/// <summary>
/// Dispatched when the animation sequencer has played every queued sequence.
/// </summary>
public class GameplayAnimationsCompletedSignal : Signal
{
}
