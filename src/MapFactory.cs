/*
 * Builds map and tile models; the tile type picks the model class, and every tile gets the rotator
 * for the map's grid type.
 */
using System;
using System.Collections.Generic;

public static class MapFactory
{
    public static MapModel CreateMap(Type type, Point2D size)
    {
        return new MapModel(type, size);
    }

    /// <summary>
    /// Builds the TileModel class that goes with the tile type, turning as the orientation does.
    /// </summary>
    public static TileModel CreateTile(Type type, int id, Point2D position, int rotation, List<Point2D> connections, MapModel mapModel, TileType tileType)
    {
        // Source and Teleport get their own subclasses; every other type, Destination included,
        // becomes a plain TileModel that carries its tileType.
        TileRotator rotator = TileRotator.Get(type);
        if (tileType == TileType.Source)
        {
            return new SourceTileModel(type, id, position, rotation, connections, rotator, mapModel);
        }
        if (tileType == TileType.Teleport)
        {
            return new TeleportTileModel(type, id, position, rotation, connections, rotator, mapModel);
        }
        return new TileModel(type, id, position, rotation, connections, rotator, mapModel, tileType);
    }
}
