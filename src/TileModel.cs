using System;
using System.Collections.Generic;

public class TileModel
{
    private readonly TileRotator rotator;

    public TileModel(Type orientationType, int id, Point2D position, int rotation, List<Point2D> connections, TileRotator rotator, MapModel mapModel, TileType type)
    {
        this.orientationType = orientationType;
        this.id = id;
        this.position = position;
        this.connections = connections;
        this.rotator = rotator;
        this.mapModel = mapModel;
        tileType = type;
        rotationEnabled = true;
        currentDistance = -1;
        this.rotation = rotation % rotator.steps;
        rotatedConnections = rotator.Rotate(connections, this.rotation);
    }

    public Type orientationType { get; private set; }
    public int id { get; private set; }
    public Point2D position { get; private set; }
    public int rotation { get; private set; }
    public TileType tileType { get; private set; }
    public List<Point2D> connections { get; private set; } // unrotated
    public List<Point2D> rotatedConnections { get; private set; }
    public MapModel mapModel { get; set; }
    public bool hasEnergy { get; protected set; }
    public bool rotationEnabled { get; protected set; }
    public bool recursivelyChecked { get; protected set; }
    public int currentDistance { get; set; }

    /// <summary>
    /// One step clockwise; false when the tile cannot turn.
    /// </summary>
    public bool Rotate()
    {
        if (!rotationEnabled)
        {
            return false;
        }
        rotation = (rotation + 1) % rotator.steps;
        rotatedConnections = rotator.Rotate(connections, rotation);
        return true;
    }

    public virtual void Deenergize()
    {
        hasEnergy = false;
        recursivelyChecked = false;
    }

    /// <summary>
    /// Energizes this tile and every tile it reaches through mutually facing connections. False
    /// when this tile was already handled in this pass.
    /// </summary>
    public virtual bool RecursiveEnergize()
    {
        if (recursivelyChecked)
        {
            return false;
        }
        recursivelyChecked = true;
        hasEnergy = true;
        foreach (TileModel neighbour in GetLinkedNeighbours())
        {
            neighbour.RecursiveEnergize();
        }
        return true;
    }

    /// <summary>
    /// Sets the distance from the clicked tile and passes distance + 1 on through mutually facing
    /// connections. False when the tile already has this distance or a shorter one.
    /// </summary>
    public virtual bool RecursiveCountDistance(int distance)
    {
        if (currentDistance >= 0 && currentDistance <= distance)
        {
            return false;
        }
        currentDistance = distance;
        foreach (TileModel neighbour in GetLinkedNeighbours())
        {
            neighbour.RecursiveCountDistance(distance + 1);
        }
        return true;
    }

    private List<TileModel> GetLinkedNeighbours()
    {
        var linked = new List<TileModel>();
        foreach (Point2D c in rotatedConnections)
        {
            TileModel neighbour = mapModel.GetTileByPositionAndConnection(position, c);
            if (neighbour != null && neighbour.rotatedConnections.Contains(c.Opposite()))
            {
                linked.Add(neighbour);
            }
        }
        return linked;
    }
}
