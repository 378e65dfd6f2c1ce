using System;
using System.Collections.Generic;

public class MapModel
{
    private readonly TileModel[,] grid;
    private readonly Dictionary<int, TileModel> tilesById = new Dictionary<int, TileModel>();

    public MapModel(Type type, Point2D size)
    {
        this.type = type;
        this.size = size;
        grid = new TileModel[size.x, size.y];
        sourceTiles = new List<SourceTileModel>();
        destinationTiles = new List<TileModel>();
        teleportTiles = new List<TeleportTileModel>();
    }

    public Point2D size { get; private set; }
    public Type type { get; private set; } // typeof(Direction) or typeof(DirectionHex)
    public List<SourceTileModel> sourceTiles { get; private set; }
    public List<TileModel> destinationTiles { get; private set; }
    public List<TeleportTileModel> teleportTiles { get; private set; }

    public TileModel GetTile(int id)
    {
        TileModel tile;
        tilesById.TryGetValue(id, out tile);
        return tile;
    }

    public TileModel GetTile(int x, int y)
    {
        return x >= 0 && y >= 0 && x < size.x && y < size.y ? grid[x, y] : null;
    }

    public void AddTile(TileModel tile)
    {
        tile.mapModel = this;
        grid[tile.position.x, tile.position.y] = tile;
        tilesById[tile.id] = tile;
        if (tile.tileType == TileType.Source)
        {
            sourceTiles.Add((SourceTileModel)tile);
        }
        else if (tile.tileType == TileType.Destination)
        {
            destinationTiles.Add(tile);
        }
        else if (tile.tileType == TileType.Teleport)
        {
            teleportTiles.Add((TeleportTileModel)tile);
        }
    }

    public TileModel PopTile(int x, int y)
    {
        TileModel tile = GetTile(x, y);
        if (tile != null)
        {
            grid[x, y] = null;
            tilesById.Remove(tile.id);
            sourceTiles.Remove(tile as SourceTileModel);
            destinationTiles.Remove(tile);
            teleportTiles.Remove(tile as TeleportTileModel);
        }
        return tile;
    }

    /// <summary>
    /// The neighbour of position in direction connection, or null (outside the map or empty).
    /// Layout: square tile (x, y) sits at (x, y), up is +y. Hex tiles are flat-topped in columns:
    /// tile (x, y) sits at (x * 0.866, y + 0.5 * (x % 2)) for hexes one unit high (odd columns half
    /// a row higher). N/S step along the column; NE/SE/NW/SW step to the next or previous column:
    /// from an even column NE stays on row y and SE goes to y - 1, from an odd column NE goes to
    /// y + 1 and SE stays on row y. A rotation step turns a tile 90 (square) or 60 (hex) degrees
    /// clockwise.
    /// </summary>
    public TileModel GetTileByPositionAndConnection(Point2D position, Point2D connection)
    {
        Point2D neighbour = GetNeighbourPosition(position, connection);
        return GetTile(neighbour.x, neighbour.y);
    }

    public Point2D GetNeighbourPosition(Point2D position, Point2D connection)
    {
        if (type == typeof(DirectionHex) && connection.x != 0)
        {
            return new Point2D(position.x + connection.x, position.y + ((connection.y + (position.x & 1)) >> 1));
        }
        return position + connection;
    }
}
