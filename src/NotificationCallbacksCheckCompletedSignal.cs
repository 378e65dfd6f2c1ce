/*
 * Empty signal marking that the notification callback check has finished.
 */
using strange.extensions.signal.impl;

public class NotificationCallbacksCheckCompletedSignal : Signal {
}
