using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Data calculated within the gameplay model after a move, to be dispatched by a signal.
/// </summary>
public class MoveCompletedData
{
    public TileModel impossibleTileMove; //only set if the player clicked a tile that was not rotateable

    /// <summary>
    /// The index is the distance from the clicked tile. Tiles still at -1 are in no list.
    /// </summary>
    public List<TileModel>[] tilesSortedByRange; //all tiles sorted by ranges
}
