/*
 * Declares a command that adds nothing to the base Command class.
 */
using strange.extensions.command.impl;


using UnityEngine;

public class StartGameplayCommand : Command
{
}
