/*
 * Signal that passes a single bool to its listeners.
 */
using strange.extensions.signal.impl;

public class ShowHideLogoSignal : Signal<bool>
{

}
