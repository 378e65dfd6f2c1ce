/*
 * Empty signal, presumably bound to InitializePlayerSaveCommand elsewhere.
 */
using strange.extensions.signal.impl;

public class InitializePlayerSaveSignal : Signal {
}
