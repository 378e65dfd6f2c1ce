/*
 * Fills the root injection container in two steps: mapBindings registers every binding, and
 * postBindings then takes instances back out and starts them in a fixed order. All the scene
 * objects, constructed services and singletons are registered as cross-context, so child contexts
 * resolve the same instances instead of building their own. The save and the ad service are kept
 * in fields because postBindings needs the very instances that were bound. In postBindings, the
 * save's level and sound values are read only after InitializePlayerSaveSignal has been
 * dispatched.
 */
using strange.extensions.context.impl;
using UnityEngine;
using BI.Strange;
using VELREVEL.Audio;
using VELREVEL.DynamicLinks;
using VELREVEL.Facebook;

/// <summary>
/// Root context, in the Main scene. It binds what the gameplay and UI contexts inject but do not
/// bind (all cross-context), the commands and the window mediators, then starts the services.
/// </summary>
public class GameContext : BIContext
{
    /// <summary>
    /// Kept so postBindings can inject this exact instance by hand and read its level and sound
    /// settings.
    /// </summary>
    private PlayerSave playerSave;
    /// <summary>
    /// Kept so that GeneralParametersProvider is given the same instance that IAdService resolves
    /// to.
    /// </summary>
    private BI.Ads.MainAdService mainAdService;

    public GameContext(ContextView view) : base(view)
    {
    }

    protected override void mapBindings()
    {
        // Scene services, kept with the Main scene's root across scene loads.
        playerSave = Object.FindObjectOfType<PlayerSave>();
        // Bound under the interface only, so injection points must ask for IPlayerSave; PlayerSave
        // itself gets no binding here.
        BindValue<IPlayerSave>(playerSave);
        BindSceneObject<ColorConfigProvider>();
        BindSceneObject<LevelContainer>();
        BindSceneObject<SoundService>();
        BindSceneObject<SoundManager>();
        BindSceneObject<GeneralParametersProvider>();
        BindSceneObject<RewardedLevelsService>();
        BindSceneObject<WindowFactory>();
        BindSceneObject<MapGeneratorWrapper>();

        // Built here instead of being found in the scene, and bound under its interface.
        mainAdService = new BI.Ads.MainAdService();
        BindValue<BI.Ads.IAdService>(mainAdService);
        BindValue<BI.Analytics.IAnalyticsService>(new BI.Analytics.AnalyticsService());
        // T is inferred from the argument, so this service is bound under its concrete type.
        BindValue(new BI.Social.SocialService());

        // Each singleton is built by the binder once, on first request, and every context gets
        // that same instance.
        BindSingleton<CurrentGameplayInfo>();
        BindSingleton<PurchaseService>();
        BindSingleton<GameplayWrapper>();
        BindSingleton<CrossPromoModel>();
        BindSingleton<TouchPositionContainer>();

        // Signals are singletons so that a dispatcher in one context and listeners in another
        // share one signal object.
        BindSingleton<GameplayModelWonSignal>();
        BindSingleton<GameplayWonCompleteSignal>();
        BindSingleton<MoveCompletedSignal>();
        BindSingleton<StartGameplaySignal>();
        BindSingleton<InitializeGameplaySignal>();
        BindSingleton<LevelOrientationSignal>();
        BindSingleton<LevelOrientationBeginSignal>();
        BindSingleton<TryShowAdSignal>();
        BindSingleton<TryShowCrossPromoSignal>();
        BindSingleton<MapViewLoadAnimationCompleteSignal>();
        BindSingleton<MapViewInvertAnimationCompleteSignal>();
        BindSingleton<ShowHideMenuSignal>();
        BindSingleton<OnPlayerSaveChangeSignal>();
        BindSingleton<IAPTransactionCompletedSignal>();
        BindSingleton<InitializePlayerSaveSignal>();
        BindSingleton<NotificationCallbacksCheckCompletedSignal>();

        // Dispatching one of these signals runs the bound command.
        commandBinder.Bind<InitializeGameplaySignal>().To<InitializeGameplayCommand>();
        commandBinder.Bind<LevelOrientationSignal>().To<LevelOrientationCommand>();
        commandBinder.Bind<TryShowAdSignal>().To<TryShowAdCommand>();
        commandBinder.Bind<InitializePlayerSaveSignal>().To<InitializePlayerSaveCommand>();
        commandBinder.Bind<NotificationCallbacksCheckCompletedSignal>().To<NotificationCallbacksCheckCompletedCommand>();
        commandBinder.Bind<StartGameplaySignal>().To<StartGameplayCommand>();
        commandBinder.Bind<TryShowCrossPromoSignal>().To<TryShowCrossPromoCommand>();

        // Windows are made under the canvas in this context's hierarchy.
        mediationBinder.Bind<IAPWindow>().To<IAPWindowMediator>();
        mediationBinder.Bind<IAPWindowCloseButton>().To<IAPWindowCloseButtonMediator>();
        mediationBinder.Bind<IAPWindowNeverButton>().To<IAPWindowNeverButtonMediator>();
        mediationBinder.Bind<NeverButton>().To<NeverButtonMediator>();
        mediationBinder.Bind<NotNowButton>().To<NotNowButtonMediator>();
        mediationBinder.Bind<Give5Button>().To<Give5ButtonMediator>();
        mediationBinder.Bind<LoadPlayerSaveButton>().To<LoadPlayerSaveButtonMediator>();
        mediationBinder.Bind<ApplicationQuitButton>().To<ApplicationQuitButtonMediator>();
        mediationBinder.Bind<CrossPromoBtnView>().To<CrossPromoBtnMediator>();
        mediationBinder.Bind<UIButtonSound>().To<UIButtonSoundMediator>();
        mediationBinder.Bind<RemoveAdsButton>().To<RemoveAdsButtonMediator>();
    }

    protected override void postBindings()
    {
        // Scene objects are not built by the binder, so those with [Inject] members are injected
        // by hand before use.
        Inject(playerSave);
        Inject(injectionBinder.GetInstance<ColorConfigProvider>());

        // Runs InitializePlayerSaveCommand before the next lines read maxLevelID and the sound
        // flags from the save.
        injectionBinder.GetInstance<InitializePlayerSaveSignal>().Dispatch();
        injectionBinder.GetInstance<CurrentGameplayInfo>().Initialize(playerSave.maxLevelID);
        injectionBinder.GetInstance<SoundManager>().SetEnabled(playerSave.soundsEnabled, playerSave.sfxEnabled, playerSave.musicEnabled);
        // Gets the same ad service instance that IAdService resolves to.
        injectionBinder.GetInstance<GeneralParametersProvider>().Intialize(mainAdService);
        // Inject returns its argument, so the found object is injected and then initialized in one
        // expression.
        Inject(Object.FindObjectOfType<SocialServicesContainer>()).Initialize();
        Inject(injectionBinder.GetInstance<RewardedLevelsService>()).Initialize();
        // The model must listen before the cross-promo's first availability request.
        injectionBinder.GetInstance<CrossPromoModel>().Initialize();
        LoopEnergyCrossPromo.Initialize();
        // Injection runs their [PostConstruct] Initialize.
        Inject(Object.FindObjectOfType<FacebookService>());
        Inject(Object.FindObjectOfType<DynamicLinksHandler>());
        // Last: two frames on, its check-completed signal loads the first level.
        Inject(Object.FindObjectOfType<NotificationsService>()).Initialize();

        // The base postBindings runs last, after every service above has been started.
        base.postBindings();
    }

    /// <summary>
    /// Fills the [Inject] members of an object that the binder did not create, and returns that
    /// object so a call can be chained.
    /// </summary>
    private T Inject<T>(T target)
    {
        injectionBinder.injector.Inject(target);
        return target;
    }

    /// <summary>
    /// Binds an existing instance under T and marks it cross-context, so contexts created under
    /// this one resolve it too.
    /// </summary>
    private void BindValue<T>(T value)
    {
        injectionBinder.Bind<T>().ToValue(value).CrossContext();
    }

    /// <summary>
    /// Binds whichever active object of type T FindObjectOfType returns from the loaded scenes.
    /// </summary>
    private void BindSceneObject<T>() where T : Object
    {
        BindValue(Object.FindObjectOfType<T>());
    }

    /// <summary>
    /// The binder creates the instance lazily; nothing here builds it ahead of time.
    /// </summary>
    private void BindSingleton<T>()
    {
        injectionBinder.Bind<T>().ToSingleton().CrossContext();
    }
}
