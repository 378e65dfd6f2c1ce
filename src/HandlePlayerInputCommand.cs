/*
 * Runs for each HandlePlayerInputSignal and passes the injected tile id to
 * GameplayWrapper.HandlePlayerInput.
 */
using strange.extensions.command.impl;

public class HandlePlayerInputCommand : Command
{
    [Inject]
    public int id { get; set; }
    [Inject]
    public GameplayWrapper gameplayWrapper { get; set; }

    public override void Execute()
    {
        gameplayWrapper.HandlePlayerInput(id);
    }
}
