using UnityEngine;
using strange.extensions.signal.impl;

/// <summary>
/// Dispatched when a move has been completed containting data about the move
/// </summary>
public class MoveCompletedSignal : Signal<MoveCompletedData>
{
}
