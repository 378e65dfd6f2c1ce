using System.Collections;
using BI.Strange;

/// <summary>
/// Builds a new map view at each level start. On the scene's first load it starts the level
/// itself, one frame later, because InitializeGameplayCommand only dispatches StartGameplaySignal
/// when the Gameplay scene is already active.
/// </summary>
public class MapContainerMediator : BIMediator<MapContainerView>
{
    [Inject]
    public StartGameplaySignal startGameplaySignal { get; set; }

    [Inject]
    public MapViewCreatedSignal mapViewCreatedSignal { get; set; }

    [Inject]
    public MapViewFactory mapViewFactory { get; set; }

    [Inject]
    public GameplayWrapper gameplayWrapper { get; set; }

    public override void OnRegister()
    {
        startGameplaySignal.AddListener(OnStartGameplay);

        view.StartCoroutine(StartGameplayNextFrame());
    }

    /// <summary>
    /// GameplayUI is loaded in the same frame as this scene; its listeners must be registered first.
    /// </summary>
    private IEnumerator StartGameplayNextFrame()
    {
        yield return null;

        startGameplaySignal.Dispatch();
    }

    private void OnStartGameplay()
    {
        view.SetMapView(mapViewFactory.CreateMapView(gameplayWrapper.mapModel, view.transform));

        mapViewCreatedSignal.Dispatch(view.mapView);
    }

    public override void OnRemove()
    {
        startGameplaySignal.RemoveListener(OnStartGameplay);
    }
}
