/*
 * Argument-free signal; IAPWindowMediator listens to it to close the purchase window.
 */
using strange.extensions.signal.impl;

public class IAPTransactionCompletedSignal : Signal
{
}
