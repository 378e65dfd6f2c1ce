using System;

/// <summary>
/// A tile as a level stores it. code: one '1' or '0' per direction in sprite-code order
/// (up, right, down, left or N, NE, SE, S, SW, NW), unrotated.
/// </summary>
[Serializable]
public class SerializedTile
{
    public int x;
    public int y;
    public TileType type;
    public int rotation;
    public string code;
}
