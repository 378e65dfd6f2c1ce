using System;
using System.Collections.Generic;

/// <summary>
/// Turns connections clockwise, one step along directions (the order of GameplayViewUtils' sprite
/// codes): 4 steps of 90 degrees on the square grid, 6 of 60 degrees on the hex grid.
/// </summary>
public class TileRotator
{
    public static readonly TileRotator square = new TileRotator(Point2D.up, Point2D.right, Point2D.down, Point2D.left);
    public static readonly TileRotator hex = new TileRotator(Point2D.N, Point2D.NE, Point2D.SE, Point2D.S, Point2D.SW, Point2D.NW);

    public readonly List<Point2D> directions;

    public TileRotator(params Point2D[] directions)
    {
        this.directions = new List<Point2D>(directions);
    }

    public int steps
    {
        get { return directions.Count; }
    }

    public static TileRotator Get(Type orientationType)
    {
        return orientationType == typeof(DirectionHex) ? hex : square;
    }

    public List<Point2D> Rotate(List<Point2D> connections, int rotation)
    {
        return connections.ConvertAll(c => directions[(directions.IndexOf(c) + rotation) % steps]);
    }
}
