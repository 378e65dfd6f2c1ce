/*
 * Builds AnimationSequence trees for tile views. CreateSpawnSequence creates a TileView for each
 * non-null model tile, registers it with the MapView and gives it a spawn step. The rotation,
 * energize and move sequences later find those views again through mapView.GetTile by tile id, so
 * spawning must come first. A player move either rotates the first tile of the first range and
 * then energizes tiles range by range, or plays only an impossible-move animation. The three
 * animation classes pass their stored arguments to TileView methods and return those methods'
 * float results.
 */
using BI.Animation;

using Debug = BI.Common.BIDebug;

public class TileAnimationFactory
{
	[Inject]
	public TileViewFactory tileViewFactory { get; set; }

	[Inject]
	public CurrentGameplayInfo currentGameplayInfo { get; set; }

	public AnimationSequence CreateSpawnSequence(MapView mapView, MapModel mapModel)
	{
		AnimationSequence spawnSequence = new AnimationSequence(true);

		for (int i = 0; i < mapModel.size.x; i++) 
		{
			for (int j = 0; j < mapModel.size.y; j++) 
			{
				TileModel tileModel = mapModel.GetTile(i, j);

				// Empty grid cells are skipped and get no view.
				if (null == tileModel)
					continue;

				// The tutorial flag depends on the current level id and the cell; for example, on
				// level 0 the cell (3, 1) gets true.
				TileView tileView = tileViewFactory.CreateTileView(tileModel, mapView.tileViewContainer, mapModel, GetTutorialTile(currentGameplayInfo.currentLevelID, i, j));

				// Tiles the factory declines to build are neither added to the map nor animated.
				if (null == tileView)
					continue;

				mapView.AddTile(tileView, tileModel.tileType);

				AnimationSequence sequence = new AnimationSequence(tileView);

				sequence.Enqueue(new SpawnAnimation());

				spawnSequence.Enqueue(sequence);
			}
		}

		return spawnSequence;
	}

	/// <summary>
	/// Only level ids 0, 1 and 2 have tutorial layouts; every other id gives false for every cell.
	/// </summary>
	private bool GetTutorialTile(int levelID, int i, int j)
	{
		switch (levelID)
		{
			case 0:
				return GetTutorial0Tile(i, j);

			case 1:
				return GetTutorial1Tile(i, j);

			case 2:
				return GetTutorial2Tile(i, j);

			default:
				break;
		}

		return false;
	}

	/// <summary>
	/// Level 0 flags every cell whose first index i is 3, whatever j is.
	/// </summary>
	private bool GetTutorial0Tile(int i, int j)
	{
		if(i == 3)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Level 1 flags every cell except (5, 4); level 2 below likewise excludes only (2, 5).
	/// </summary>
	private bool GetTutorial1Tile(int i, int j)
	{
		if(i == 5 && j == 4)
		{
			return false;
		}

		return true;
	}

	private bool GetTutorial2Tile(int i, int j)
	{
		if(i == 2 && j == 5)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// instant is passed unchanged to RotateAnimation, along with the model's current rotation.
	/// </summary>
	public AnimationSequence CreateRotationSequence(MapView mapView, TileModel tileModel, bool instant = false)
	{
		TileView tile = mapView.GetTile(tileModel.id);

		AnimationSequence sequence = new AnimationSequence(tile);

		sequence.Enqueue(new RotateAnimation(tileModel.rotation, instant));

		return sequence;
	}

	public AnimationSequence CreateEnergizeSequence(MapView mapView, MoveCompletedData moveCompletedData = null, MapModel mapModel = null)
	{
		AnimationSequence sequence = null;

		// Without move data, mapModel must be given; every tile's energy state is then applied
		// with instant set to true.
		if (null == moveCompletedData)
		{
			sequence = new AnimationSequence(true);

			for (int i = 0; i < mapModel.size.x; i++)
			{
				for (int j = 0; j < mapModel.size.y; j++)
				{
					TileModel tileModel = mapModel.GetTile(i, j);

					if (null == tileModel)
						continue;

					AnimationSequence tileSequence = new AnimationSequence(mapView.GetTile(tileModel.id));

					tileSequence.Enqueue(new EnergizeAnimation(tileModel.hasEnergy, true));

					sequence.Enqueue(tileSequence);
				}
			}
		}
		else
		{
			sequence = new AnimationSequence();

			// The ranges are enqueued in index order, one child sequence per range. Their tiles
			// use the default non-instant energize.
			for (int i = 0; i < moveCompletedData.tilesSortedByRange.Length; i++)
			{
				AnimationSequence rangeSequence = new AnimationSequence(true);

				foreach (var tileModel in moveCompletedData.tilesSortedByRange[i])
				{
					TileView tile = mapView.GetTile(tileModel.id);

					AnimationSequence tileSequence = new AnimationSequence(tile);

					tileSequence.Enqueue(new EnergizeAnimation(tileModel.hasEnergy));

					rangeSequence.Enqueue(tileSequence);
				}

				sequence.Enqueue(rangeSequence);
			}
		}

		return sequence;
	}

	/// <summary>
	/// Only CreatePlayerMoveSequence uses this.
	/// </summary>
	private AnimationSequence CreateImpossibleMoveSequence(MapView mapView, TileModel tileModel)
	{
		TileView tile = mapView.GetTile(tileModel.id);

		AnimationSequence sequence = new AnimationSequence(tile);

		sequence.Enqueue(new ImpossibleMoveAnimation());

		return sequence;
	}

	public AnimationSequence CreatePlayerMoveSequence(MapView mapView, MoveCompletedData moveCompletedData)
	{
		AnimationSequence sequence = new AnimationSequence();

		if (moveCompletedData.impossibleTileMove == null)
		{
			// Treats tilesSortedByRange[0][0] as the rotated tile, so a possible move needs at
			// least one range holding at least one tile.
			sequence.Enqueue(CreateRotationSequence(mapView, moveCompletedData.tilesSortedByRange[0][0]));
			sequence.Enqueue(CreateEnergizeSequence(mapView, moveCompletedData));
		} 
		else 
		{
			// An impossible move gets no rotation or energize steps.
			sequence.Enqueue(CreateImpossibleMoveSequence(mapView, moveCompletedData.impossibleTileMove));
		}

		return sequence;
	}
}

public class SpawnAnimation : BaseAnimation<TileView>
{
	protected override float Execute(TileView target)
	{
		return target.Spawn();
	}
}

public class RotateAnimation : BaseAnimation<TileView>
{
	private readonly int rotation;
	private readonly bool instant;

	public RotateAnimation(int rotation, bool instant)
	{
		this.rotation = rotation;
		this.instant = instant;
	}

	protected override float Execute(TileView target)
	{
		return target.Rotate(rotation, instant);
	}
}

public class EnergizeAnimation : BaseAnimation<TileView>
{
	private readonly bool hasEnergy;
	private readonly bool instant;

	public EnergizeAnimation(bool hasEnergy, bool instant = false)
	{
		this.hasEnergy = hasEnergy;
		this.instant = instant;
	}

	protected override float Execute(TileView target)
	{
		return target.AnimateEnergyChange(hasEnergy, instant);
	}
}
