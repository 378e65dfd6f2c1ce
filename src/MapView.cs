/*
 * Holds one level's tile views in an id-keyed dictionary and its source views in a list, both
 * filled through AddTile.
 */
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using UnityEngine;

/// <summary>
/// One level's tiles, indexed by tile id. Source tiles are also kept apart for the win circles.
/// </summary>
public class MapView : View
{
    [SerializeField]
    private Transform mTileViewContainer;

    private readonly Dictionary<int, TileView> tiles = new Dictionary<int, TileView>();
    private readonly List<TileView> sources = new List<TileView>();

    public Transform tileViewContainer
    {
        get
        {
            return mTileViewContainer;
        }
    }

    public IEnumerable<TileView> tileViews
    {
        get
        {
            return tiles.Values;
        }
    }

    public IEnumerable<TileView> sourceTileViews
    {
        get
        {
            return sources;
        }
    }

    public void AddTile(TileView tileView, TileType tileType)
    {
        // A repeated id replaces the earlier view in the dictionary, but a source is still
        // appended to sources each time.
        tiles[tileView.id] = tileView;

        if (tileType == TileType.Source)
        {
            sources.Add(tileView);
        }
    }

    public TileView GetTile(int id)
    {
        TileView tileView;
        // An unknown id returns null instead of throwing.
        tiles.TryGetValue(id, out tileView);
        return tileView;
    }
}
