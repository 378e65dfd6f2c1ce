using BI.Strange;

/// <summary>
/// Root of the Main scene: starts GameContext, and its whole hierarchy (services, canvas, windows)
/// survives the gameplay scene loads.
/// </summary>
public class GameContextView : BIContextView<GameContext>
{
    protected override void Awake()
    {
        DontDestroyOnLoad(transform.root.gameObject);
        base.Awake();
    }

    /// <summary>
    /// Coming back to the app may show an ad (never the rate prompt).
    /// </summary>
    private void OnApplicationFocus(bool focus)
    {
        if (focus)
        {
            context.injectionBinder.GetInstance<TryShowAdSignal>().Dispatch(true);
        }
    }
}
