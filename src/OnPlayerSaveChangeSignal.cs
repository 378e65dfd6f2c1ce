/*
 * Empty signal used to announce a change to the player save.
 */
using strange.extensions.signal.impl;

public class OnPlayerSaveChangeSignal : Signal {
}
