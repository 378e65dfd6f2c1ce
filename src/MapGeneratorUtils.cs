using System;
using UnityEngine;
using Random = System.Random;

public static class MapGeneratorUtils
{
	/// <summary>
	/// Builds a map with double the width or height plus one extra row, then fills the mirrored
	/// half. The tiles are moved out of the source map, not copied.
	/// </summary>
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
		return null;
	}

	private static MapModel CloneSymmetricalTilesHorizontal(MapModel mapModel)
	{
		return null;
	}

	private static MapModel CreateEnlargedMap(MapModel mapModel, bool symmetryVertical)
	{
		// Size example for a 5x4 map: vertical gives 5x9, horizontal gives 10x5.
		Point2D newSize = mapModel.size;
		if (symmetryVertical)
		{
			newSize.y = newSize.y * 2;
		}
		else
		{
			newSize.x = newSize.x * 2;
		}
		// This extra row is added for both axes, not only for vertical symmetry.
		newSize.y += 1;

		var newMapModel = MapFactory.CreateMap(mapModel.type, newSize);
		for (int x = 0; x < mapModel.size.x; x++)
		{
			for (int y = 0; y < mapModel.size.y; y++)
			{
				if (mapModel.GetTile(x, y) != null)
				{
					// Empty cells are skipped. Tiles keep their coordinates, so the source
					// occupies the low-x, low-y corner of the enlarged map.
					newMapModel.AddTile(mapModel.PopTile(x, y));
				}
			}
		}
		return newMapModel;
	}
}
