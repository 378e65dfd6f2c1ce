/*
 * A teleport tile whose energy and distance passes jump to every teleport on the map after the
 * normal neighbour pass.
 */
using System;
using System.Collections.Generic;

public class TeleportTileModel : TileModel
{
    public TeleportTileModel(Type orientationType, int id, Point2D position, int rotation, List<Point2D> connections, TileRotator rotator, MapModel mapModel)
        : base(orientationType, id, position, rotation, connections, rotator, mapModel, TileType.Teleport)
    {
    }

    public override bool RecursiveEnergize()
    {
        // Energy spreads to the other teleports only when the base pass returns true, so the
        // recursion among teleports ends only through that false return.
        if (!base.RecursiveEnergize())
        {
            return false;
        }

        foreach (TeleportTileModel teleportTile in mapModel.teleportTiles)
        {
            teleportTile.RecursiveEnergize();
        }

        return true;
    }

    public override bool RecursiveCountDistance(int distance)
    {
        // The distance pass uses the same gate as energizing.
        if (!base.RecursiveCountDistance(distance))
        {
            return false;
        }

        foreach (TeleportTileModel teleportTile in mapModel.teleportTiles)
        {
            // A teleport hop counts one step, so every other teleport gets distance + 1.
            teleportTile.RecursiveCountDistance(distance + 1);
        }

        return true;
    }
}
