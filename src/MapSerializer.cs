using System;
using System.Collections.Generic;

public static class MapSerializer
{
    /// <summary>
    /// Tile ids are the list indexes. Without forcePosition the map is cut to the tiles' bounds
    /// (hex maps move by whole column pairs, so the columns keep their offsets).
    /// </summary>
    public static MapModel Deserialize(LevelObject level)
    {
        Type type = level.hex ? typeof(DirectionHex) : typeof(Direction);
        var min = new Point2D(int.MaxValue, int.MaxValue);
        var max = new Point2D(0, 0);
        foreach (SerializedTile t in level.tiles)
        {
            min = new Point2D(Math.Min(min.x, t.x), Math.Min(min.y, t.y));
            max = new Point2D(Math.Max(max.x, t.x), Math.Max(max.y, t.y));
        }
        min = level.forcePosition ? new Point2D(0, 0) : new Point2D(level.hex ? min.x & ~1 : min.x, min.y);
        MapModel map = MapFactory.CreateMap(type, level.forcePosition ? level.size : new Point2D(max.x - min.x + 1, max.y - min.y + 1));

        List<Point2D> directions = TileRotator.Get(type).directions;
        for (int i = 0; i < level.tiles.Count; i++)
        {
            SerializedTile t = level.tiles[i];
            var connections = new List<Point2D>();
            for (int d = 0; d < t.code.Length; d++)
            {
                if (t.code[d] == '1')
                {
                    connections.Add(directions[d]);
                }
            }
            map.AddTile(MapFactory.CreateTile(type, i, new Point2D(t.x - min.x, t.y - min.y), t.rotation, connections, map, t.type));
        }
        return map;
    }
}
