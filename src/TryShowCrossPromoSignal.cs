/*
 * Strange signal carrying no arguments; dispatching it calls all its listeners.
 */
using UnityEngine;
using strange.extensions.signal.impl;

public class TryShowCrossPromoSignal : Signal
{
}
