/*
 * Bool signal: on true the Facebook button slides in, and on false it slides out.
 */
using strange.extensions.signal.impl;

public class ShowHideMenuSignal : Signal<bool>
{

}
