using BI.Animation;
using BI.Strange;

/// <summary>
/// Spawns the level's tiles, snaps them to their energy, then animates each move. Tile sounds
/// follow the tiles' own animations.
/// </summary>
public class MapMediator : BIMediator<MapView>
{
    [Inject]
    public AnimationSequencer animationSequencer { get; set; }

    [Inject]
    public TileAnimationFactory tileAnimationFactory { get; set; }

    [Inject]
    public GameplayWrapper gameplayWrapper { get; set; }

    [Inject]
    public MoveCompletedSignal moveCompletedSignal { get; set; }

    [Inject]
    public SoundService soundService { get; set; }

    public override void OnRegister()
    {
        MapModel mapModel = gameplayWrapper.mapModel;

        // The spawn sequence creates the tile views, so it comes first.
        animationSequencer.Enqueue(tileAnimationFactory.CreateSpawnSequence(view, mapModel));
        animationSequencer.Enqueue(tileAnimationFactory.CreateEnergizeSequence(view, null, mapModel));

        foreach (TileView tile in view.tileViews)
        {
            tile.Rotated += soundService.PlayTileRotation;

            if (tile.tileType == TileType.Destination)
            {
                tile.Lit += soundService.PlayBulbSound;
            }
            else if (tile.tileType == TileType.Teleport)
            {
                tile.Lit += soundService.PlayWifiSound;
            }
        }

        moveCompletedSignal.AddListener(OnMoveCompleted);
    }

    private void OnMoveCompleted(MoveCompletedData moveCompletedData)
    {
        animationSequencer.Enqueue(tileAnimationFactory.CreatePlayerMoveSequence(view, moveCompletedData));
    }

    public override void OnRemove()
    {
        moveCompletedSignal.RemoveListener(OnMoveCompleted);
    }
}
