/*
 * Runs the tile-rotation puzzle rules over one MapModel. On each input, HandlePlayerInput rotates
 * the tile, recomputes every tile's distance from the touched tile along matching connections,
 * re-energizes the grid from the source tiles, groups tiles by distance into a MoveCompletedData,
 * and then raises OnMoveCompleted and, if every destination has energy, OnGameplayWon.
 * HandleOldTileDirections and CountDistance share rotatedTileConnections, so distance spreads
 * through the tile's connections from both before and after the rotation. Initialize energizes the
 * grid before the first move.
 */
using UnityEngine;
using UnityEngine.Events;

using System;
using System.Collections.Generic;

/// <summary>
/// Model that calculated distances, wires etc.
/// </summary>
public class GameplayModel
{
    /// <summary>
    /// Raised after any move that leaves every destination tile energized, so it can fire again on
    /// later moves while that holds.
    /// </summary>
    public UnityAction OnGameplayWon;

    public UnityAction<MoveCompletedData> OnMoveCompleted;

    public GameplayModel(MapModel mapModel)
    {
        this.mapModel = mapModel;
        rotatedTileConnections = new List<Point2D>();
    }

    public MapModel mapModel { get; private set; }

    /// <summary>
    /// After a move it holds the pre-rotation connections followed by the post-rotation ones. For
    /// example, Up,Right rotated to Right,Down gives Up,Right,Right,Down.
    /// </summary>
    private List<Point2D> rotatedTileConnections;//cached list of rotated connections inside tile
    private MoveCompletedData moveCompletedData;

    #region Public

    /// <summary>
    /// Only energizes the grid. Tile distances keep their current values until the first move.
    /// </summary>
    public void Initialize()
    {
        Energize();
    }

    public void HandlePlayerInput(int id)
    {
        //look if tile is rotateable
        TileModel tile = mapModel.GetTile(id);
        // Stays null when the rotation succeeds. Otherwise the tile is reported as
        // impossibleTileMove.
        TileModel rotateAttemptedTile = null; //is used to signnal if the rotation was impossible
        // Must run before Rotate so the old connections are captured. CountDistance then appends
        // the new ones.
        HandleOldTileDirections(tile);

        if (tile != null)
        {
            if (!tile.Rotate())
            {
                rotateAttemptedTile = tile;
            }
        }

        // Distances and energy are recomputed before the move data is built and before either
        // event fires, so listeners see the new state.
        CountDistance(tile);
        Energize();

        CalculateMoveCompletedData(rotateAttemptedTile);

        if (OnMoveCompleted != null)
        {
            OnMoveCompleted(moveCompletedData);
        }

        //WINNING CONDITIONS:
        if (CheckVictoryConditions())
        {
            if (OnGameplayWon != null)
            {
                OnGameplayWon();

            }
        }
    }

    /// <summary>
    /// Makes two passes over the grid: the first finds the largest currentDistance, the second puts
    /// each tile into the list at the index equal to its distance. Tiles still at -1 are left out.
    /// For example, distances -1,0,1,1,3 give four lists, with index 2 empty. With no reached
    /// tiles, maxDistance stays -1 and the array is empty.
    /// </summary>
    private void CalculateMoveCompletedData(TileModel impossibleTileMove)
    {
        moveCompletedData = new MoveCompletedData();
        moveCompletedData.impossibleTileMove = impossibleTileMove;
        //calculate all the distances:
        int maxDistance = -1;

        TileModel t;
        for (int x = 0; x < mapModel.size.x; x++)
        {
            for (int y = 0; y < mapModel.size.y; y++)
            {
                t = mapModel.GetTile(x, y);
                if (t != null)
                {
                    maxDistance = Mathf.Max(maxDistance, t.currentDistance);
                }
            }
        }

        moveCompletedData.tilesSortedByRange = new List<TileModel>[maxDistance + 1];//If max is 3, we need for ranges 0,1,2,3 - 4 lists

        for (int i = 0; i < maxDistance + 1; i++)
        {
            moveCompletedData.tilesSortedByRange[i] = new List<TileModel>();
        }

        //categorize them into tilesSortedByRange:
        for (int x = 0; x < mapModel.size.x; x++)
        {
            for (int y = 0; y < mapModel.size.y; y++)
            {
                t = mapModel.GetTile(x, y);
                if (t != null && t.currentDistance >= 0)//add lists
                {
                    moveCompletedData.tilesSortedByRange[t.currentDistance].Add(t);
                }
            }
        }
    }

    #endregion

    //rotatedTileConnections are the old ones
    private void HandleOldTileDirections(TileModel tile)
    {
        rotatedTileConnections.Clear();
        //Cache them so that we can remember them for counting the distance
        foreach (Point2D p in tile.rotatedConnections)
        {
            rotatedTileConnections.Add(p);
        }
    }


    /// <summary>
    /// Resets every tile to -1 and sets the touched tile to 0, then starts a count of 1 from each
    /// neighbour along the cached old and new connections.
    /// </summary>
    private void CountDistance(TileModel tile)
    {
        //Cache them so that we can remember them for counting the distance
        foreach (Point2D p in tile.rotatedConnections)
        {
            rotatedTileConnections.Add(p);
        }

        //reset all distances:
        for (int x = 0; x < mapModel.size.x; x++)
        {
            for (int y = 0; y < mapModel.size.y; y++)
            {
                TileModel t = mapModel.GetTile(x, y);
                if (t != null)
                {
                    t.currentDistance = -1;
                }
            }
        }

        tile.currentDistance = 0;
        // A teleport tile also starts a count of 1 on every tile in mapModel.teleportTiles.
        if (tile.tileType == TileType.Teleport)//if it's a teleport tile, we need to reset all other teleport tiles as well
        {
            foreach (TeleportTileModel teleport in mapModel.teleportTiles)
            {
                teleport.RecursiveCountDistance(1);
            }
        }

        foreach (Point2D p in rotatedTileConnections)
        {
            TileModel neighbourTile = mapModel.GetTileByPositionAndConnection(tile.position, p);
            if (neighbourTile != null)
            {
                // Only a neighbour whose own connections point back (the opposite direction)
                // counts as linked, so one-sided links do not spread distance.
                if (neighbourTile.rotatedConnections.Contains(p.Opposite()))
                {
                    neighbourTile.RecursiveCountDistance(1);
                }
            }
        }
    }

    /// <summary>
    /// Clears energy on every tile first so that tiles cut off by the rotation lose it. Then each
    /// source tile spreads energy again.
    /// </summary>
    private void Energize()
    {
        TileModel t;

        for (int x = 0; x < mapModel.size.x; x++)
        {
            for (int y = 0; y < mapModel.size.y; y++)
            {
                t = mapModel.GetTile(x, y);
                if (t != null)
                {
                    t.Deenergize();
                }
            }
        }

        foreach (SourceTileModel source in mapModel.sourceTiles)
        {
            source.RecursiveEnergize();
        }
    }

    /// <summary>
    /// Returns false at the first unpowered destination. A map with no destination tiles counts as
    /// won.
    /// </summary>
    public bool CheckVictoryConditions()
    {
        foreach (TileModel destination in mapModel.destinationTiles)
        {
            if (!destination.hasEnergy)
            {
                return false;
            }
        }
        return true;
    }

}
