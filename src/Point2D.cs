using System;

/// <summary>
/// A grid cell or a connection direction. Square directions are the unit steps; hex directions are
/// labels (x = column step, y = up or down), turned into cells by MapModel.GetNeighbourPosition.
/// </summary>
[Serializable]
public struct Point2D : IEquatable<Point2D>
{
    public static readonly Point2D up = new Point2D(0, 1);
    public static readonly Point2D right = new Point2D(1, 0);
    public static readonly Point2D down = new Point2D(0, -1);
    public static readonly Point2D left = new Point2D(-1, 0);

    public static readonly Point2D N = new Point2D(0, 1);
    public static readonly Point2D NE = new Point2D(1, 1);
    public static readonly Point2D SE = new Point2D(1, -1);
    public static readonly Point2D S = new Point2D(0, -1);
    public static readonly Point2D SW = new Point2D(-1, -1);
    public static readonly Point2D NW = new Point2D(-1, 1);

    public int x;
    public int y;

    public Point2D(int x, int y)
    {
        this.x = x;
        this.y = y;
    }

    public Point2D Opposite()
    {
        return new Point2D(-x, -y);
    }

    public static Point2D operator +(Point2D a, Point2D b)
    {
        return new Point2D(a.x + b.x, a.y + b.y);
    }

    public static bool operator ==(Point2D a, Point2D b)
    {
        return a.x == b.x && a.y == b.y;
    }

    public static bool operator !=(Point2D a, Point2D b)
    {
        return !(a == b);
    }

    public bool Equals(Point2D other)
    {
        return this == other;
    }

    public override bool Equals(object obj)
    {
        return obj is Point2D && this == (Point2D)obj;
    }

    public override int GetHashCode()
    {
        return x * 397 ^ y;
    }
}
