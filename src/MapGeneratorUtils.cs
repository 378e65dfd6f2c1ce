/*
 * Builds a mirror-symmetric map from a half map, for hex or other direction types.
 * CreateEnlargedMap first moves the tiles into a map doubled along one axis plus one extra row.
 * CloneSymmetricalTiles then adds a reflected copy of each tile.
 */
using System;
using UnityEngine;
using Random = System.Random;

public static class MapGeneratorUtils
{
	public static MapModel MakeSymmetrical(MapModel mapModel, bool symmetryVertical)
	{
		var enlargedMapModel = CreateEnlargedMap(mapModel, symmetryVertical);

		if (symmetryVertical)
		{
			return CloneSymmetricalTilesVertical(enlargedMapModel);
		}

		return CloneSymmetricalTilesHorizontal(enlargedMapModel);
	}

	private static MapModel CloneSymmetricalTilesVertical(MapModel mapModel)
	{
		return CloneSymmetricalTiles(mapModel, false);
	}

	private static MapModel CloneSymmetricalTilesHorizontal(MapModel mapModel)
	{
		return CloneSymmetricalTiles(mapModel, true);
	}

	// Adds a mirrored copy (id + cell count) of each tile of the low half. Hex odd columns sit half
	// a row higher (see MapModel), so their copies move one row: a true mirror vertically, a mirror
	// shifted half a row horizontally.
	private static MapModel CloneSymmetricalTiles(MapModel mapModel, bool horizontal)
	{
		// With steps rotations per turn, a tile's rotation r becomes (steps - r) % steps; for
		// steps 6, r 2 gives 4 and r 0 stays 0.
		int steps = TileRotator.Get(mapModel.type).steps;
		// Only the original half is scanned, and copies land in the other half, so copies are
		// never mirrored again.
		for (int x = 0; x < (horizontal ? mapModel.size.x / 2 : mapModel.size.x); x++)
		{
			for (int y = 0; y < (horizontal ? mapModel.size.y : mapModel.size.y / 2); y++)
			{
				TileModel t = mapModel.GetTile(x, y);
				if (t != null)
				{
					int odd = mapModel.type == typeof(DirectionHex) ? x & 1 : 0;
					// Hex example, horizontal: a map 4 wide and 3 high becomes 8 by 4, and a tile
					// at (1,2) is copied to (6,3). Vertical: 3 high becomes 7, and (0,0) goes to
					// (0,6) while (1,0) goes to (1,5).
					var position = horizontal ? new Point2D(mapModel.size.x - 1 - x, y + odd) : new Point2D(x, mapModel.size.y - 1 - y - odd);
					var connections = t.connections.ConvertAll(c => horizontal ? new Point2D(-c.x, c.y) : new Point2D(c.x, -c.y));
					// Copy ids are offset by the enlarged map's area.
					mapModel.AddTile(MapFactory.CreateTile(mapModel.type, t.id + mapModel.size.x * mapModel.size.y, position, (steps - t.rotation) % steps, connections, mapModel, t.tileType));
				}
			}
		}
		return mapModel;
	}

	private static MapModel CreateEnlargedMap(MapModel mapModel, bool symmetryVertical)
	{
		Point2D newSize = mapModel.size;
		if (symmetryVertical)
		{
			newSize.y = newSize.y * 2;
		}
		else
		{
			newSize.x = newSize.x * 2;
		}
		// Added in both modes; the extra row holds the copies shifted by odd hex columns.
		newSize.y += 1;

		var newMapModel = MapFactory.CreateMap(mapModel.type, newSize);
		for (int x = 0; x < mapModel.size.x; x++)
		{
			for (int y = 0; y < mapModel.size.y; y++)
			{
				if (mapModel.GetTile(x, y) != null)
				{
					newMapModel.AddTile(mapModel.PopTile(x, y));
				}
			}
		}
		return newMapModel;
	}
}
