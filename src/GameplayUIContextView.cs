/*
 * Declares the scene component that hosts a GameplayUIContext through its generic base.
 */
using strange.extensions.context.impl;
using BI.Strange;

public class GameplayUIContextView : BIContextView<GameplayUIContext>
{
}
