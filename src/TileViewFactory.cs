using UnityEngine;

/// <summary>
/// Builds tile views from a prefab and places them on the grid documented on
/// MapModel.GetTileByPositionAndConnection, centred on the parent.
/// </summary>
public class TileViewFactory : MonoBehaviour
{
    // Column spacing of flat-topped hexes one unit high.
    private const float HEX_COLUMN = 0.866f;

    [SerializeField]
    private TileView tilePrefab;

    [SerializeField]
    private ConnectionsContainer connectionsContainer;

    /// <summary>
    /// The tile's mediator registers inside Instantiate and gives the view its colours and the
    /// special flag; the view then picks its sprites.
    /// </summary>
    public TileView CreateTileView(TileModel tileModel, Transform parent, MapModel mapModel, bool tutorialTile)
    {
        TileView tileView = Instantiate(tilePrefab, parent);
        tileView.gameObject.name = "Tile" + tileModel.position.x + "_" + tileModel.position.y;
        tileView.transform.localPosition = GetTilePosition(mapModel, tileModel.position);

        string code = GameplayViewUtils.GetConnectionsSpriteCodeFromList(tileModel.orientationType, tileModel.connections);
        tileView.Initialize(tileModel.id, tileModel.tileType, connectionsContainer, code, tutorialTile);
        tileView.Rotate(tileModel.rotation, true);
        tileView.AnimateEnergyChange(tileModel.hasEnergy, true);

        return tileView;
    }

    public static Vector2 GetTilePosition(MapModel mapModel, Point2D position)
    {
        if (mapModel.type == typeof(DirectionHex))
        {
            // Odd columns sit half a row higher.
            float oddShift = mapModel.size.x > 1 ? 0.5f : 0f;
            return new Vector2((position.x - (mapModel.size.x - 1) / 2f) * HEX_COLUMN, position.y + 0.5f * (position.x & 1) - (mapModel.size.y - 1 + oddShift) / 2f);
        }

        return new Vector2(position.x - (mapModel.size.x - 1) / 2f, position.y - (mapModel.size.y - 1) / 2f);
    }

    /// <summary>
    /// Width and height of the whole map in tile units.
    /// </summary>
    public static Vector2 GetMapExtent(MapModel mapModel)
    {
        if (mapModel.type == typeof(DirectionHex))
        {
            return new Vector2((mapModel.size.x - 1) * HEX_COLUMN + 2 * HEX_COLUMN / 1.5f, mapModel.size.y + (mapModel.size.x > 1 ? 0.5f : 0f));
        }

        return new Vector2(mapModel.size.x, mapModel.size.y);
    }
}
