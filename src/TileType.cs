/// <summary>
/// Four tile kinds, implicitly valued zero to three in order.
/// </summary>
public enum TileType
{
    Standard,
    Source,
    Destination,
    Teleport
}
