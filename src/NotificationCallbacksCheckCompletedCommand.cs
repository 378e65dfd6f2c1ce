/*
 * Command that dispatches the level orientation signal once notification callbacks are checked.
 */
using strange.extensions.command.impl;

public class NotificationCallbacksCheckCompletedCommand : Command {
	[Inject]
	public LevelOrientationSignal levelOrientationSignal { get; set; }

	public override void Execute() {
		levelOrientationSignal.Dispatch();
	}
}
