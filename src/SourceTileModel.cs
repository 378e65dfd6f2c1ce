/*
 * A tile that starts with energy, cannot be rotated, and can be marked as used.
 */
using System;
using System.Collections.Generic;

public class SourceTileModel : TileModel
{
    public bool inUse
    {
        get;
        private set;
    }

    public SourceTileModel(Type orientationType, int id, Point2D position, int rotation, List<Point2D> connections, TileRotator rotator, MapModel mapModel)
        : base(orientationType, id, position, rotation, connections, rotator, mapModel, TileType.Source)
    {
        hasEnergy = true;
        rotationEnabled = false;
    }

    public void SetUsed()
    {
        inUse = true;
    }

    public override void Deenergize()
    {
        // Only the recursion flag is reset and hasEnergy stays true, so a source keeps its power
        // between passes.
        recursivelyChecked = false;
    }
}
